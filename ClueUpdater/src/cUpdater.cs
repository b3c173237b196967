using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.IO.Compression;
using Translator;
using GlobalInterfaceLinker;
using Clue;
using System.Diagnostics;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using ClueTypeSelector;
using System.Management;
using ClueUpdater.ClueWebReference;
using ClueUpdater.ClueLicenceWebReference;
using ClueLicenceClasses;


namespace ClueUpdater
{
    public partial class cUpdater
    {
        /// <summary>
        /// Outcome of comparing one local dictionary file with the version the order requires.
        /// DownLoad_IfOld means the file exists but reports a lower DictVersion,
        /// DownLoad_IfNotExist means the file is absent, and DownLoad_No covers everything else.
        /// The dictionary pass treats the first two as a reason to fetch, but only DownLoad_IfOld
        /// can lead to the restart question.
        /// </summary>
        private enum ComputeIfDicsIsOldAndNeedDownloadResult
        {
            DownLoad_IfOld = 0,
            DownLoad_IfNotExist = 1,
            DownLoad_No = 2
        }

        /// <summary>
        /// Passed to every cLicensingInformation this class creates.
        /// DownloadVocabolaryForMyOrderCore also checks it for eMode.Server: after the restart
        /// question it then hides the progress display instead of closing the main window.
        /// </summary>
        public cLicensingInformation.eMode Mode;

        public string DictPa_NotUse = string.Empty;
        /// <summary>
        /// Folder given to the last DownloadVocabolaryForMyOrderCore call; ActivationCode() looks
        /// for ActivationCode.cer under it as its second file choice. The folder is concatenated
        /// directly with the file name, so before the first dictionary pass the lookup is just the
        /// relative file name.
        /// </summary>
        string truepath = string.Empty;
        /// <summary>
        /// The single licensing record that every method here reads and writes. Several methods
        /// replace it with the result of LoadThis, so a reference taken before such a call can
        /// point at an older object. A change meant to last must be followed by SaveThis.
        /// </summary>
        public cLicensingInformation MyLicensingInformation;

     

        /// <summary>
        /// Starts with an empty activation code. The stored code, order and dates are loaded later
        /// through LoadThis, either by LoadMyLicensingInformation or at the start of a dictionary
        /// pass.
        /// </summary>
        public cUpdater(cLicensingInformation.eMode mode_)
        {
            Mode = mode_;
            MyLicensingInformation = new cLicensingInformation(mode_, string.Empty);
        }

        private bool _HideAllNotification = false;
        /// <summary>
        /// The setter also writes the inverse into csGlobalInterfaceLinker.ShowTheMessage, so
        /// setting true turns that process-wide flag off. Nothing in this class sets it back to
        /// false. Both update checks set it true when the last update check is under seven days
        /// old.
        /// </summary>
        public bool HideAllNotification
        {
            get
            {
                return _HideAllNotification;
            }
            set
            {
                _HideAllNotification = value;
                csGlobalInterfaceLinker.ShowTheMessage = !value;
            }
        }

        string[] _DictsInLincece = null;
        /// <summary>
        /// Lazily built list of the dictionary names in the order. It loads the licensing record,
        /// sends the order through the service's TrasformToDorrelinOrder_New and copies each
        /// detail's BoughtDictionary. Any exception is swallowed and leaves the cache null, so the
        /// next read tries again. A successful result is cached for the life of the instance,
        /// including an empty array for an order with no details.
        /// </summary>
        public string[] DictsInLincece
        {
            get
            {
                if (_DictsInLincece == null)
                {
                    try
                    {
                        this.LoadMyLicensingInformation();

                        ClueUpdater.ClueLicenceWebReference.cOrder _Order = cUsefulWS.cLicenceServiceWrapper_.ls.TrasformToDorrelinOrder_New(MyLicensingInformation.Order);

                        _DictsInLincece = new string[_Order.Details.Length];
                        for(int i = 0;i<_Order.Details.Length;i++)
                        {
                            _DictsInLincece[i] = _Order.Details[i].BoughtDictionary;
                        }
                    }
                    catch
                    {
                    }
                }





                return _DictsInLincece;
            }
        }

        bool _DeactivatedDicts_alreadyy = false;
        string[] _DeactivatedDicts = null;
        /// <summary>
        /// Names of ordered dictionaries whose DefaultVisible is false. _DeactivatedDicts_alreadyy
        /// is set before the first service call, so one attempt is made per instance even if it
        /// throws, and later reads return whatever was stored. The temporary array is sized for
        /// every detail and then trimmed: with details A (visible), B (hidden) and C (hidden), the
        /// index ends at 1 and the result is {B, C}. When no detail is hidden the property stays
        /// null rather than empty.
        /// </summary>
        public string[] DeactivatedDicts
        {
            get
            {
                if (_DeactivatedDicts_alreadyy == false)
                {
                    if (_DeactivatedDicts == null)
                    {
                        try
                        {
                            int _DeactivatedDicts_i = -1;
                            _DeactivatedDicts_alreadyy = true;
                            this.LoadMyLicensingInformation();
                            ClueUpdater.ClueLicenceWebReference.cOrder _Order = cUsefulWS.cLicenceServiceWrapper_.ls.TrasformToDorrelinOrder_New(MyLicensingInformation.Order);
                            string[] _DeactivatedDicts_tmpp = new string[_Order.Details.Length];

                            for (int i = 0; i < _Order.Details.Length; i++)
                            {
                                if (_Order.Details[i].DefaultVisible == false)
                                {
                                    _DeactivatedDicts_tmpp[++_DeactivatedDicts_i] = _Order.Details[i].BoughtDictionary;
                                }
                            }
                             
                           
                            if(_DeactivatedDicts_i > -1)
                            {
                                _DeactivatedDicts = new string[_DeactivatedDicts_i + 1];
                                Array.Copy(_DeactivatedDicts_tmpp, _DeactivatedDicts, _DeactivatedDicts_i + 1);
                                
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                return _DeactivatedDicts;
            }
        }


        /// <summary>
        /// Looks for the activation code in this order: the value already in
        /// MyLicensingInformation, the first line of the .cer file next to the executable (path
        /// from csSpecialF), the first line of ActivationCode.cer under truepath, and finally the
        /// GetActivationCode dialog, which returns only once it has a value. Whatever is found is
        /// written back into MyLicensingInformation.ActivationCode. A null record or null code
        /// makes ToString throw; the exception is caught and treated as an empty code.
        /// </summary>
        private string ActivationCode()
        {
            string _ActivationCode = string.Empty;
            try
            {

                _ActivationCode = MyLicensingInformation.ActivationCode.ToString();
            }
            catch
            {
                _ActivationCode = string.Empty;
            }


            if (_ActivationCode == string.Empty)
            {

                // Reached when the first attempt gave nothing, possibly because the record was
                // null. Creating the record here gives the final assignment below an object to
                // write into.
                if (MyLicensingInformation == null)
                {
                    MyLicensingInformation = new cLicensingInformation(Mode, string.Empty);
                }


                try
                {

                    string _ActivationCode_cer_File_ApplicationExecutablePath = csSpecialF.ActivationCode_cer_File_ApplicationExecutablePath;
                    // Built before either read but used only when the file beside the executable
                    // yields an empty line.
                    string _ActivationCode_cer_File = this.truepath + "ActivationCode.cer";
                    _ActivationCode = cIO.StreamReader_ReadLine_And_Close(_ActivationCode_cer_File_ApplicationExecutablePath);
                    if (_ActivationCode == string.Empty)
                    {
                        _ActivationCode = cIO.StreamReader_ReadLine_And_Close(_ActivationCode_cer_File);
                    }
                }
                catch
                {
                    _ActivationCode = string.Empty;
                }


                // The user is prompted only when both files yield nothing. The dialog loops until
                // some code is chosen, possibly the fixed fallback code.
                if (_ActivationCode == string.Empty)
                {
                    _ActivationCode = GetActivationCode();

                }
            }
            MyLicensingInformation.ActivationCode = _ActivationCode;
            return _ActivationCode;
        }

        /// <summary>
        /// Despite sharing a name with the code lookup, this overload only ensures the folder _File
        /// exists and hands the path back. If folder creation throws it returns an empty string.
        /// Path.Combine in DownloadFileBW then produces just the file name, relative to the current
        /// directory.
        /// </summary>
        private string ActivationCode(string _File)
        {
            string File_ = _File;
           
            try
            {

                cIO.CreateFolderIfNotExists(File_, true, true);
            }
            catch
            {
                File_ = string.Empty;
            }
            return File_;
        }


        /// <summary>
        /// Runs on its own thread, started by DoubleDictonaryDownload. Go drives the fDictDownload
        /// form, and the form is disposed however Go ends.
        /// </summary>
        private void Download_DictionaryChecker()
        {

            
            fDictDownload frm_DictsDownload_ = new fDictDownload();
            try
            {
                frm_DictsDownload_.Go();
            }
            finally
            {
                frm_DictsDownload_.Dispose();
            }
        }


        /// <summary>
        /// Starts the download progress form on a new thread, but only when the host executable is
        /// one of five known programs. The name is taken without extension and compared ignoring
        /// case, so "CLUESearch.exe" becomes "CLUESearch" and matches "cluesearch"; any other host
        /// gets no progress form. The thread is not joined, so the caller keeps downloading while
        /// the form runs.
        /// </summary>
        private void DoubleDictonaryDownload()
        {

           
            string _Process = csSpecialF.System_Windows_Forms_Application_ExecutablePath;
            _Process = System.IO.Path.GetFileNameWithoutExtension(_Process);
 
            bool _ApplicationSearch = false;
            if (_Process.Equals("clueapplication", StringComparison.OrdinalIgnoreCase))
            {
                _ApplicationSearch = true;
            }
            if (_Process.Equals("clueeula", StringComparison.OrdinalIgnoreCase))
            {
                _ApplicationSearch = true;
            }
            if (_Process.Equals("C.L.U.E.", StringComparison.OrdinalIgnoreCase))
            {
                _ApplicationSearch = true;
            }
            if (_Process.Equals("cluesearch", StringComparison.OrdinalIgnoreCase))
            {
                _ApplicationSearch = true;
            }
            if (_Process.Equals("CluesLibrary", StringComparison.OrdinalIgnoreCase))
            {
                _ApplicationSearch = true;
            }
            

 
            if (_ApplicationSearch)
            {
                new Thread(new ThreadStart(Download_DictionaryChecker)).Start();
            }
  
        }

        /// <summary>
        /// Decides whether one dictionary file must be fetched. A missing path gives
        /// DownLoad_IfNotExist. An existing file is opened with ClueDictionary only when MinVersion
        /// is positive, using its folder as DataFolder and its name without extension; a
        /// DictVersion below MinVersion gives DownLoad_IfOld. For example, "C:\Dicts\EnIt.env0"
        /// with MinVersion 750 and DictVersion 720 counts as old. A non-positive MinVersion, a
        /// failed SetDictionary or any exception while opening all give DownLoad_No.
        /// </summary>
        private ComputeIfDicsIsOldAndNeedDownloadResult ComputeIfDicsIsOldAndNeedDownloadResults(string _DictPath, int MinVersion)
        {
            ComputeIfDicsIsOldAndNeedDownloadResult _ComputeIfDicsIsOldAndNeedDownloadResult = ComputeIfDicsIsOldAndNeedDownloadResult.DownLoad_No;

            if (System.IO.File.Exists(_DictPath))
            {
                try
                {
                    if(MinVersion> 0)
                    {
                        ClueDictionary clueDictionary_ = new ClueDictionary();
                        clueDictionary_.DataFolder = System.IO.Path.GetDirectoryName(_DictPath);

                        if (clueDictionary_.SetDictionary(System.IO.Path.GetFileNameWithoutExtension(_DictPath)))
                        {
                            if (clueDictionary_.DictVersion < MinVersion)
                            {
                                _ComputeIfDicsIsOldAndNeedDownloadResult = ComputeIfDicsIsOldAndNeedDownloadResult.DownLoad_IfOld;
                            }
                        }
                    }
                    
                }
                catch
                {
                }
              
            }
            else
            {
                _ComputeIfDicsIsOldAndNeedDownloadResult = ComputeIfDicsIsOldAndNeedDownloadResult.DownLoad_IfNotExist;
            }
            return _ComputeIfDicsIsOldAndNeedDownloadResult;
        }

        /// <summary>
        /// Synchronous form with OnlyCheck false; it resolves to the two-argument overload below.
        /// </summary>
        public bool DownloadVocabolaryForMyOrder(string DownloadToPath)
        {
            return DownloadVocabolaryForMyOrder(DownloadToPath,false);
        }

        /// <summary>
        /// Set when the threaded path starts a background pass, and
        /// DownloadVocabolaryForMyOrderCore then treats the order as needing a refresh. Nothing in
        /// this class clears it, so every later pass on this instance also refreshes.
        /// </summary>
        bool _test_FirstDictionaryDownLoad_ = false;
        /// <summary>
        /// With CheckForRenewal_Threaded_ true it only schedules work. If the stored
        /// LastCheckForRenewal is at least 20 minutes behind the service clock, it starts
        /// DownloadVocabolaryForMyOrder_NOTTHREADED on a new thread; otherwise it does nothing. In
        /// that mode the return value is always false, because the method does not wait for the
        /// thread. With the flag false it runs the two-argument overload inline and returns its
        /// result, or false if that throws.
        /// </summary>
        public bool DownloadVocabolaryForMyOrder(string DownloadToPath, bool OnlyCheck, bool CheckForRenewal_Threaded_)
        {
            bool _DownloadVocabolaryForMyOrder = false;
            if(CheckForRenewal_Threaded_)
            {
               
                   
                bool _CheckForRenewal_Threaded_OrderReload_Threaded = true;
                DateTime _LastCheckForRenewal = DateTime.MinValue;
                // A record whose ActivationCodes list is null is taken as not yet loaded from
                // disk.
                if((MyLicensingInformation != null) && (MyLicensingInformation.ActivationCodes == null))
                {
                    MyLicensingInformation = MyLicensingInformation.LoadThis();
                }

                try
                {
                    _LastCheckForRenewal = MyLicensingInformation.LastCheckForRenewal;
                }
                catch
                {
                }

                try
                {
                    // Example: a last renewal at 10:00 and a service time of 10:15 gives 15
                    // minutes, so no thread starts; at 10:25 one would. If the record is null,
                    // _LastCheckForRenewal stays DateTime.MinValue. If the service clock throws,
                    // the check is skipped. In both cases the thread is started.
                    if ((cUsefulWS.DateTimeNowFromWS- _LastCheckForRenewal).TotalMinutes < 20)
                    {
                        _CheckForRenewal_Threaded_OrderReload_Threaded = false;
                    }
                }
                catch
                {
                }

                if (_CheckForRenewal_Threaded_OrderReload_Threaded)
                {
                    this._test_FirstDictionaryDownLoad_ = true;
                    Thread _Thread = new Thread(new ParameterizedThreadStart(DownloadVocabolaryForMyOrder_NOTTHREADED));
                    // The two values travel in an object array because ParameterizedThreadStart
                    // takes one argument. The order, path first and flag second, must match the
                    // unpacking in DownloadVocabolaryForMyOrder_NOTTHREADED.
                    _Thread.Start(new object[2] { DownloadToPath, OnlyCheck });
                }

            }
            else
            {
                try
                {
                    _DownloadVocabolaryForMyOrder = DownloadVocabolaryForMyOrder(DownloadToPath, OnlyCheck);
                }
                catch
                {
                }
            }
            return _DownloadVocabolaryForMyOrder;
        }

        /// <summary>
        /// Thread entry point. A malformed argument leaves the empty path and false rather than
        /// throwing. The whole pass sits in a catch because an exception escaping a worker thread
        /// would end the process.
        /// </summary>
        private void DownloadVocabolaryForMyOrder_NOTTHREADED(object _obj)
        {
            string DownloadToPath = string.Empty;
            Boolean OnlyCheck = false;
            try
            {
                DownloadToPath = (string) ((object[])(_obj))[0];
                OnlyCheck = (bool)((object[])(_obj))[1];
             }
            catch
            {
            }

            try
            {
                this.DownloadVocabolaryForMyOrder(DownloadToPath, OnlyCheck);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs one dictionary pass inline. It first decides whether this is a first run: either
        /// there is no record, or the record (reloaded from disk when its licensing file exists)
        /// has IsFirstTime set. It then checks connectivity; online it runs
        /// DownloadVocabolaryForMyOrderCore and returns its result, offline it returns false. After
        /// an online first run IsFirstTime is cleared and saved, whatever the pass returned.
        /// </summary>
        public bool DownloadVocabolaryForMyOrder(string DownloadToPath, bool OnlyCheck)
        {
            bool _DownloadVocabolaryForMyOrder = false;


            bool _IsFirstTime = false;
            if (MyLicensingInformation == null)
            {
                _IsFirstTime = true;
            }
            else
            {
                if (System.IO.File.Exists(MyLicensingInformation.ApplicationLicensingInformationFile()))
                {
                     MyLicensingInformation = MyLicensingInformation.LoadThis();
                }
                if (MyLicensingInformation.IsFirstTime)
                {
                    _IsFirstTime = true;

                    // On a first run started to show the EULA this flag becomes true. It is used
                    // only to choose the argument for InternetAvaible below, not as the return
                    // value.
                    if (csOtherStuff.AppTypeOfStart2 == (int)ClueTypeSelector.csTypeOfStart.TypeOfStart2.ShowEula)
                    {
                        _DownloadVocabolaryForMyOrder = true;
                    }
                }
            }


           
            // The argument is false only for a first run that is not a ShowEula start; every other
            // case passes true.
            bool _InternetAvaible = cUsefulWS.InternetAvaible( (_DownloadVocabolaryForMyOrder || ( _IsFirstTime == false) ) ) ;
            if (_InternetAvaible)
            {
                // From here the variable holds the pass result, so the method reports whether any
                // dictionary needed downloading rather than whether the network was reachable.
                _InternetAvaible = DownloadVocabolaryForMyOrderCore(DownloadToPath, OnlyCheck);
                if (_IsFirstTime)
                {
                    if (MyLicensingInformation != null)
                    {
                        MyLicensingInformation.IsFirstTime = false;
                        MyLicensingInformation.SaveThis(MyLicensingInformation);
                    }
                }
            }


            return _InternetAvaible;
        }

        /// <summary>
        /// Runs a full download pass (OnlyCheck false) and discards whether anything was fetched.
        /// </summary>
        private void DownloadVocabolaryForMyOrderNow(string DownloadToPath)
        {
            this.DownloadVocabolaryForMyOrderCore(DownloadToPath, false);
        }


        /// <summary>
        /// Builds the identity record sent with order requests. The hard-disk field is the volume
        /// serial number of the drive holding the executable, read through WMI. If that fails, for
        /// instance when the path root is not a drive letter, the OS version string is used instead
        /// and then matches the OS field. ID and OrderID are set to -1 and Setted to true.
        /// </summary>
        public ClueLicenceWebReference.cWhoAreYou GenerateWhoAreYouForThisPC()
        {
            string _HardDisk = string.Empty;
           
            try
            {
                string _PathRoot = System.IO.Path.GetPathRoot(csSpecialF.System_Windows_Forms_Application_ExecutablePath);



                 // Keeps only the drive letter: a root of "C:\" becomes "C", which gives the WMI
                 // path win32_logicaldisk.deviceid="C:".
                 _PathRoot = _PathRoot.Substring(0, 1);

                //Used to identify HDD
                using (ManagementObject _ManagementObject = new ManagementObject("win32_logicaldisk.deviceid=\"" + _PathRoot + ":\""))
                {
                    _ManagementObject.Get();
                    _HardDisk = _ManagementObject["VolumeSerialNumber"].ToString();
                }

            }
            catch
            {
                _HardDisk = Environment.OSVersion.VersionString;
            }

            ClueLicenceWebReference.cWhoAreYou _WhoAreYou = new ClueLicenceWebReference.cWhoAreYou();
            _WhoAreYou.ID = -1;
            _WhoAreYou.OrderID = -1;
            _WhoAreYou.OS = Environment.OSVersion.VersionString;
            _WhoAreYou.PCName = Environment.MachineName;
            _WhoAreYou.UserName = Environment.UserName;
            _WhoAreYou.NetworkName = Environment.UserDomainName;
            _WhoAreYou.HardDisk = _HardDisk;
            _WhoAreYou.Setted = true;
            
            return _WhoAreYou;
        }

        /// <summary>
        /// Masks a code for logging by keeping only its last four characters: "ABCD-EFGH-1234"
        /// becomes "****1234". Null, empty and codes of four characters or fewer give just "****",
        /// so a short code is never written out.
        /// </summary>
        private static string HiddenActivationCode(string _Code)
        {
            if (string.IsNullOrEmpty(_Code) || _Code.Length <= 4)
            {
                return "****";
            }
            return "****" + _Code.Substring(_Code.Length - 4);
        }

        /// <summary>
        /// Fetches the order for the current activation code and reacts to its state; the code
        /// comes from ActivationCode(), which may prompt. The service is skipped only when the code
        /// is the fixed fallback code and the record is already Idiummed, in which case the stored
        /// order is checked instead. The result is classed 0 (usable), 1 (no order or no details),
        /// 2 (code rejected) or 3 (licence count exceeded). Later checks overwrite earlier ones, so
        /// an order with no details that is also over its count is classed 3.
        /// </summary>
        public bool DownloadLicensingInformationFromWS(string DownloadToPath, bool OnlyCheck)
        {

            string _ActivationCode = string.Empty;

            int _ErrorCounter = 0;

            try
            {
                bool _Go = true;
                _ActivationCode = ActivationCode();
                cUseful.Writeline_("DownloadLicensingInformationFromWS : _ActivationCode is : "+ HiddenActivationCode(_ActivationCode) +" .");
                // This literal is the same code that GetActivationCode returns when the dialog is
                // retried, or closed while no code is stored.
                if (_ActivationCode.Equals("2RPYF-SDMBT-O8KMI-6I4WZ"))
                {
                    if (MyLicensingInformation != null)
                    {
                        if (MyLicensingInformation.Idiummed)
                        {
                            _Go = false;
                        }
                    }
                }

                if (_Go)
                {
                    MyLicensingInformation.Order = cUsefulWS.cLicenceServiceWrapper_.ls.GetOrderByActivationCode_New(this.GenerateWhoAreYouForThisPC(), _ActivationCode);
                    // Clearing Idiummed makes the next dictionary pass send the freshly fetched
                    // order through TrasformToDorrelinOrder_New again.
                    MyLicensingInformation.Idiummed = false;
                }



                if (MyLicensingInformation.Order != null)
                {
                    try
                    {
                        // A Count_ of -1 or IsDemoVersion marks a demo, and the result goes into a
                        // process-wide flag. If reading the order throws, the flag is set to
                        // false.
                        csGlobalInterfaceLinker.IsDemoVersion = (MyLicensingInformation.Order.Count_ == -1) || (MyLicensingInformation.Order.IsDemoVersion == true);
                    }
                    catch
                    {
                        csGlobalInterfaceLinker.IsDemoVersion = false;
                    }

                    if (MyLicensingInformation.Order.Details == null)
                    {
                        _ErrorCounter = 1;
                    }


                    if (MyLicensingInformation.Order.IsCodeErrated)
                    {
                        _ErrorCounter = 2;
                    }


                    if (MyLicensingInformation.Order.IsNumberOfLicenceExceeded)
                    {
                        _ErrorCounter = 3;
                    }

                    if (MyLicensingInformation.Order.Details != null)
                    {
                        cUseful.Writeline_("Downloaded Order had : " + MyLicensingInformation.Order.Details.Length);
                    }
                }
                else
                {
                    _ErrorCounter = 1;
                }


                // Dropping the order on any error means a retry pass finds Order null and asks the
                // service again.
                if (_ErrorCounter > 0)
                {
                    MyLicensingInformation.Order = null;
                }



                // Only a clean order updates LastCheckForRenewal, which the threaded entry uses
                // for its 20-minute throttle. It also clears NeedToReloadFromWS before saving.
                if (_ErrorCounter == 0)
                {
                    MyLicensingInformation.LastCheckForRenewal = cUsefulWS.DateTimeNowFromWS;
                    MyLicensingInformation.NeedToReloadFromWS = false;
                    MyLicensingInformation.SaveThis(MyLicensingInformation);
                }
                else if (_ErrorCounter == 1)
                {
                    // Problem with the order data. Retry starts a new dictionary pass and returns
                    // its result; Cancel kills the current process at once, without running
                    // finally blocks or saving.
                    if (csMessageBoxx.Show("ERROR : " + Translator.Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name.ToString(), "File has problems - Press OK to try again or Cancel to terminate the application!"), "C.L.U.E.", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question).Equals(DialogResult.Retry))
                    {
                        return DownloadVocabolaryForMyOrderCore(DownloadToPath, OnlyCheck);
                    }
                    else
                    {
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }
                }
                else if (_ErrorCounter == 2)
                {
                    // Rejected code: in both branches the stored code is deleted and saved, so the
                    // next attempt or start asks for a new one. Retry then starts a new pass; the
                    // other choice ends the process.
                    if (csMessageBoxx.Show("ERROR : " + Translator.Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name.ToString(), "The Activation Code is errated!"), "C.L.U.E.", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question).Equals(DialogResult.Retry))
                    {
                        MyLicensingInformation.DeleteThisActivationCode(MyLicensingInformation.ActivationCode);
                        MyLicensingInformation.SaveThis(MyLicensingInformation);
                        return DownloadVocabolaryForMyOrderCore(DownloadToPath, OnlyCheck);
                    }
                    else
                    {
                        MyLicensingInformation.DeleteThisActivationCode(MyLicensingInformation.ActivationCode);
                        MyLicensingInformation.SaveThis(MyLicensingInformation);
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }
                }
                else if (_ErrorCounter == 3)
                {
                    // Licence count exceeded. Yes deletes the code and starts a new pass, which
                    // will ask for another code. No keeps the code, saves, and ends the process.
                    if (csMessageBoxx.Show("ERROR : " + Translator.Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name.ToString(), "Maximum number of licenses was exceeded! Do you want to enter another code?"), "C.L.U.E.", MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes))
                    {
                        MyLicensingInformation.DeleteThisActivationCode(MyLicensingInformation.ActivationCode);
                        MyLicensingInformation.SaveThis(MyLicensingInformation);
                        return DownloadVocabolaryForMyOrderCore(DownloadToPath, OnlyCheck);
                    }
                    else
                    {
                        MyLicensingInformation.SaveThis(MyLicensingInformation);
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }
                }
                
            }
            catch (Exception _exc)
            {
                // Any exception, including a service failure or a null record, is only logged with
                // the masked code.
                cUseful.Writeline_("DownloadLicensingInformationFromWS : _ActivationCode is : " + HiddenActivationCode(_ActivationCode) + " and error is " + _exc.Message);
            }
            // Every path returns true except the retry branches above, which return the result of
            // the new pass.
            return true;
        }

        /// <summary>
        /// Main dictionary pass, in stages. It first decides whether the stored order needs
        /// refreshing (missing, no details, or a known detail version below 700), filling in
        /// unknown versions from the service along the way. A refresh reloads the record and calls
        /// DownloadLicensingInformationFromWS. It then shows the demo picker, transforms the order
        /// once, and walks every detail, comparing the local .env0 and .dsl0 files with the
        /// detail's Version_ and downloading stale or missing ones. It returns true when at least
        /// one detail was marked for download and the pass was not a first-run check.
        /// </summary>
        private bool DownloadVocabolaryForMyOrderCore(string DownloadToPath, bool OnlyCheck)
        {

            // Remembered so that ActivationCode() can look for ActivationCode.cer in this folder.
            truepath = DownloadToPath;
            bool _DownloadVocabolaryForMyOrder = false;


            bool _NeedToDownloadNewFileOrder = false;

            if (MyLicensingInformation.Order == null)
            {
                _NeedToDownloadNewFileOrder = true;
            }
            else
            {

                if (MyLicensingInformation.Order.Details == null)
                {
                    _NeedToDownloadNewFileOrder = true;
                }
                else
                {
                    if (MyLicensingInformation.Order.Details.Length < 1)
                    {
                        _NeedToDownloadNewFileOrder = true;
                    }
                    else
                    {
                        try
                        {
                            bool _RecordMyLicensingInformation = false;
                            
                            // Details with no version (Version_ <= 0) get one from
                            // GetDictVersion_New, and the record is saved once after the loop if
                            // any were filled. A detail with a known version below 700, such as
                            // 650, forces an order refresh and stops the scan; 700 and above pass.
                            // A version filled in during this scan is not tested against 700 until
                            // the next pass. Any exception, such as a service failure, also forces
                            // a refresh.
                            for (int _detail = 0; _detail < MyLicensingInformation.Order.Details.Length; _detail++)
                            {
                                if (MyLicensingInformation.Order.Details[_detail].Version_ <= 0)
                                {
                                    ClueLicenceWebReference.IntResponse _GetDictVersion_New = cUsefulWS.cLicenceServiceWrapper_.ls.GetDictVersion_New(MyLicensingInformation.Order.Details[_detail].BoughtDictionary);
                                    
                                    // Only an empty Error_ is accepted. A null Error_ does not
                                    // equal string.Empty, so such a response is ignored too.
                                    if(_GetDictVersion_New.Error_ == string.Empty)
                                    {
                                        MyLicensingInformation.Order.Details[_detail].Version_ = _GetDictVersion_New.Value;
                                        _RecordMyLicensingInformation = true;
                                    }
                                }
                                else
                                {

                                    if (MyLicensingInformation.Order.Details[_detail].Version_ < 700)
                                    {
                                        _NeedToDownloadNewFileOrder = true;
                                        break;
                                    }
                                }
                            }

                            if (_RecordMyLicensingInformation)
                            {
                                MyLicensingInformation.SaveThis(MyLicensingInformation);
                            }

                        }
                        catch
                        {
                            _NeedToDownloadNewFileOrder = true;
                        }
                    }

                }
             


            }

            // Set by the threaded renewal entry. It forces a refresh on every later pass of this
            // instance.
            if (this._test_FirstDictionaryDownLoad_)
            {
                _NeedToDownloadNewFileOrder = true;
            }
            //Get user active license codes
            if (_NeedToDownloadNewFileOrder)
            {


                
                // Starts true because this branch is entered only when a refresh is needed.
                bool _GotLicencesFromWS_ = _NeedToDownloadNewFileOrder;

                cUseful.Writeline_("Going to look in the memory where I stored license...");
                // The in-memory record is replaced by the stored one. If nothing is stored, a new
                // record is created with the activation code, which may prompt the user.
                MyLicensingInformation = MyLicensingInformation.LoadThis();
                cUseful.Writeline_("Gone check if there is already a valid Order to start with.");
                if (MyLicensingInformation != null)
                {
                    cUseful.Writeline_("FOUND something in the memory.");
                    if (MyLicensingInformation.Order == null)
                    {
                        _GotLicencesFromWS_ = true;
                    }
                    else
                    {
                        if (MyLicensingInformation.Order.CustomerName == null)
                        {
                            _GotLicencesFromWS_ = true;
                        }

                        if (MyLicensingInformation.Order.Count_ < 1)
                        {
                            if (MyLicensingInformation.Order.IsDemoVersion == false)
                            {
                                _GotLicencesFromWS_ = true;
                            }
                        }
                    }

                    if (MyLicensingInformation.NeedToReloadFromWS)
                    {
                        _GotLicencesFromWS_ = true;
                    }
                }
                else
                {
                    cUseful.Writeline_("Nothing found in memory... CREATING..");
                    MyLicensingInformation = new ClueUpdater.cLicensingInformation(Mode, this.ActivationCode());
                    _GotLicencesFromWS_ = true;
                }

                try
                {
                   
                    if (_GotLicencesFromWS_ == false)
                    {
                        int _NumberOfDicts = 0;
                        _NumberOfDicts = System.IO.Directory.GetFiles(DownloadToPath).Length;
                        _GotLicencesFromWS_ = (_NumberOfDicts %2 == 0) == false;


                        if(_GotLicencesFromWS_ == false)
                        {
                            _GotLicencesFromWS_ = MyLicensingInformation.Order.Details.Length < (_NumberOfDicts/2);
                        }


                        if (_NumberOfDicts <= 0)
                        {
                            _GotLicencesFromWS_ = true;
                            MyLicensingInformation.Idiummed = false;
                        }
                         
                    }
                }
                catch
                {
                    _GotLicencesFromWS_ = true;
                }
               
                // DownloadLicensingInformationFromWS may prompt, start a nested pass on retry, or
                // end the process; its return value is not used here.
                if (_GotLicencesFromWS_)
                {
                    this.DownloadLicensingInformationFromWS(DownloadToPath, OnlyCheck);
                }
                cUseful.Writeline_("At the end, _GotLicencesFromWS_ is : " + Convert.ToString(_GotLicencesFromWS_));
                 
               
            }



            // When the last update check is under seven days old, notifications are hidden for the
            // rest of this instance. For example, a check made three days ago hides them.
            if((cUsefulWS.DateTimeNowFromWS - MyLicensingInformation.LastUpdateCheck).TotalDays < 7)
            {
                this.HideAllNotification = true;
            }
            // Say receives the translated text and the AutomaticUpdates_Enabled flag. The
            // translation key is the parent of the current UI culture, for example "it" for
            // "it-IT".
            csGlobalInterfaceLinker.Say(Translator.Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, "Please wait, we are looking for vocabularies updates..."), Translator.csOtherStuff.AutomaticUpdates_Enabled);





            // After a failed refresh the order can be null. Nothing is then downloaded and the
            // pass returns false.
            if (MyLicensingInformation.Order != null)
            {
                cUseful.Writeline_("Gone check the order.");
                // For demo orders this may replace Details with only the dictionaries the user
                // picked, before the order is transformed below.
                this.SelectDemoDicts();
               

                // Idiummed marks an order whose details have already been replaced by the service
                // transform. The transform uses the wrapper's timeout client, runs once, and the
                // flag is saved. On failure only the message is logged and the flag stays false,
                // so the next pass tries again.
                if (!MyLicensingInformation.Idiummed)
                {
                    try
                    {
                        cUseful.Writeline_("Idiumming the Order. Going for " + MyLicensingInformation.Order.Details.Length);
                        ClueLicenceWebReference.cOrder _Order = cUsefulWS.cLicenceServiceWrapper_.ls_WithTimeOut.TrasformToDorrelinOrder_New(MyLicensingInformation.Order);

                        this.MyLicensingInformation.Order.Details = _Order.Details;
                        cUseful.Writeline_("The Order comes back with " + _Order.Details.Length);
                        MyLicensingInformation.Idiummed = true;
                        MyLicensingInformation.SaveThis(MyLicensingInformation);
                    }
                    catch (Exception _exc)
                    {
                        cUseful.Writeline_(_exc.Message);
                    }
                   
                    
                }


                if (MyLicensingInformation.Order.Details != null)
                {
                    cUseful.Writeline_("Dictionaries");
                    cUseful.Writeline_("Dictionaries which you bought : " + Convert.ToString(MyLicensingInformation.Order.Details.Length));
                    // Nothing is downloaded when BlockInternet is set or the order has no details.
                    if ((csOtherStuff.BlockInternet == false) && (MyLicensingInformation.Order.Details.Length > 0))
                    {
                        // State for asking the restart question once per pass. The counter records
                        // that the question was asked; the bool records that the user declined,
                        // after which later outdated dictionaries are skipped without asking.
                        int _AskedForStrangeDictionaryOnlyOnce_constant = 0;
                        bool _dont_AskedForStrangeDictionaryOnlyOnce_bool = false;

                        // Same demo test as in DownloadLicensingInformationFromWS. In a demo,
                        // details flagged IfDemoNotDownload are skipped.
                        bool _IsDemoVersion = (MyLicensingInformation.Order.Count_ == -1) || (MyLicensingInformation.Order.IsDemoVersion == true);
                        // One WebClient, with a proxy if available, is shared by every download in
                        // the loop and disposed after it. It is passed by ref down the
                        // DownloadFileBW chain.
                        WebClient _WebClient = HttpGetClient();
                        // Progress counters shared with the download form: the maximum is the
                        // number of details and the current value is the index being processed.
                        cUseful.DownloadDict_ProgressActual = 0;
                        cUseful.DownloadDict_ProgressMAX = MyLicensingInformation.Order.Details.Length;

                        this.DeleteDownloadDictionariesLogFile();

                        for (int i = 0; i < MyLicensingInformation.Order.Details.Length; i++)
                        {
                            bool _NeedToDownload = false;

                            ComputeIfDicsIsOldAndNeedDownloadResult _ok_env0_ = ComputeIfDicsIsOldAndNeedDownloadResult.DownLoad_No,
                           _ok_dsl_ = ComputeIfDicsIsOldAndNeedDownloadResult.DownLoad_No;
                            // Path without extension; the checks below add .env0 and .dsl0. With
                            // DownloadToPath "C:\Dicts" and BoughtDictionary "EnIt" this is
                            // "C:\Dicts\EnIt", and the files probed are "C:\Dicts\EnIt.env0" and
                            // "C:\Dicts\EnIt.dsl0".
                            string _DictFilePath = DownloadToPath + "\\" + MyLicensingInformation.Order.Details[i].BoughtDictionary;
                            string _ActualCurrentDirectory = Directory.GetCurrentDirectory();
                            cUseful.Writeline_("DictFilePath is : " + _DictFilePath);
                            cUseful.Writeline_("Current Directory is : " + _ActualCurrentDirectory);




                            cUseful.DownloadDict_ProgressActual = i;
                            _ok_env0_ = ComputeIfDicsIsOldAndNeedDownloadResults(_DictFilePath + ".env0", MyLicensingInformation.Order.Details[i].Version_);


                            _ok_dsl_ = ComputeIfDicsIsOldAndNeedDownloadResults(_DictFilePath + ".dsl0", MyLicensingInformation.Order.Details[i].Version_);

                            // Either file being missing or old marks the dictionary for download.
                            // Both files are then fetched together by DownloadFileBW.
                            if (_ok_env0_ != ComputeIfDicsIsOldAndNeedDownloadResult.DownLoad_No)
                            {
                                _NeedToDownload = true;
                            }

                            if (_ok_dsl_ != ComputeIfDicsIsOldAndNeedDownloadResult.DownLoad_No)
                            {
                                _NeedToDownload = true;
                            }

                            // In a demo, details the user did not pick in SelectDemoDicts carry
                            // IfDemoNotDownload and are skipped even when missing.
                            if(_IsDemoVersion)
                            {
                                if (MyLicensingInformation.Order.Details[i].IfDemoNotDownload)
                                {
                                    _NeedToDownload = false;
                                }
                            }



                            // The restart question concerns only dictionaries that exist but are
                            // old. It is shown only for CHM or ICE start types, and only when the
                            // order's dictionary_type_abbreviation is not "WC7". Yes keeps the
                            // download: in Server mode the progress display is hidden, otherwise
                            // the main form is closed through its window handle. No cancels this
                            // download and every later outdated one in this pass.
                            if ((_ok_dsl_ == ComputeIfDicsIsOldAndNeedDownloadResult.DownLoad_IfOld) || (_ok_env0_ == ComputeIfDicsIsOldAndNeedDownloadResult.DownLoad_IfOld))
                            {

                                if (_NeedToDownload)
                                {
                                    if (_AskedForStrangeDictionaryOnlyOnce_constant > 0)
                                    {
                                        if (_dont_AskedForStrangeDictionaryOnlyOnce_bool)
                                        {
                                            _NeedToDownload = false;
                                        }
                                    }
                                    else
                                    {
                                        _AskedForStrangeDictionaryOnlyOnce_constant++;
                                        csTypeOfStart.TypeOfStart _TypeOfStart_ = ClueTypeSelector.csTypeOfStart.GetTypeOfStart(string.Empty);
                                        if ((_TypeOfStart_ == csTypeOfStart.TypeOfStart.CHM) || (_TypeOfStart_ == csTypeOfStart.TypeOfStart.ICE))
                                        {
                                            if (!MyLicensingInformation.Order.dictionary_type_abbreviation.Equals("WC7", StringComparison.OrdinalIgnoreCase))
                                            {
                                            
                                                if (Translator.csMessageBoxx.Show("One of your language link dictionaries has just been updated.\n" + Translator.Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, "In order to use the latest version you need to restart the application.\n\nClue can restart the application for you, this will only take a second.\n\nClue can do this now?"), "C.L.U.E.", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, string.Empty, false) == DialogResult.Yes)
                                                {
                                                    if (Mode == cLicensingInformation.eMode.Server)
                                                    {
                                                        cUseful.DownloadDict_Visible = false;
                                                    }
                                                    else
                                                    {
                                                        if (Translator.csMessageBoxx.FormClue != null)
                                                        {
                                                            Translator.cSendMessage.CloseWindow(Translator.csMessageBoxx.FormClue.Handle.ToInt32());
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    _NeedToDownload = false;
                                                    _dont_AskedForStrangeDictionaryOnlyOnce_bool = true;
                                                }

                                            }
                                        }
                                    }
                                }
                            }

                            // The pass result is set here, before the check-only handling and name
                            // check below. A later name rejection therefore does not undo it.
                            if (_NeedToDownload)
                            {
                                _DownloadVocabolaryForMyOrder = true;
                            }
                           


                            // Hosts that may not download switch the rest of this pass to
                            // check-only. OnlyCheck is a parameter, so the change does not outlive
                            // the call.
                            if(ClueTypeSelector.csTypeOfStart.CanDownloadDicts() == false)
                            {
                                OnlyCheck = true;
                            }

                            // Check-only mode. On a first run the pass stops at the first detail
                            // and returns false. Otherwise the detail is skipped, so the result
                            // reports whether anything would be downloaded.
                            if (OnlyCheck)
                            {
                                if (MyLicensingInformation.IsFirstTime)
                                {
                                    _DownloadVocabolaryForMyOrder = false;
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }


                            // NameIsOk decides the download: a name missing from the service's
                            // published list is not downloaded. If a published name contains it,
                            // _DictFilePath is rewritten to that name; for example "EnIt" inside
                            // "EnItPro" gives "C:\Dicts\EnItPro". An empty or unavailable list
                            // lets every name through.
                            if (_NeedToDownload)
                            {
                                string _NameWillBeChanged = string.Empty;
                                string _RightDictName = Path.GetFileNameWithoutExtension(_DictFilePath);

                                _NeedToDownload = NameIsOk(_DictFilePath, ref _NameWillBeChanged);
                                if (!_NeedToDownload)
                                {
                                    if (_NameWillBeChanged != string.Empty)
                                    {
                                        _DictFilePath = _DictFilePath.Replace(_RightDictName, _NameWillBeChanged);
                                    }
                                }
                            }

                            if (_NeedToDownload)
                            {
                                int _NeedToDownload_Counter = 0;
                                bool _NeedToDownload_Next = false;
                                bool _NeedToDownload_Error = false;
                                cUseful.DownloadDict_Text = Translator.Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, "Download Language Data u3a file list...");

                                // Opens the progress form, for the recognised hosts, if it is not
                                // already shown.
                                if (cUseful.DownloadDict_Visible == false)
                                {
                                    this.DoubleDictonaryDownload();
                                }


                                cUseful.Writeline_("Got in the while loop for downloading : " + _DictFilePath + " .");
                                // Retry loop for one dictionary. Each attempt asks DownloadFileBW
                                // to fetch both files, and a failed attempt pumps the message
                                // queue 1000 times as a short pause. After the sixth attempt the
                                // file name is cut to its first four characters, after removing
                                // _ClueTestExtension. The loop gives up after the eleventh
                                // attempt.
                                while (_NeedToDownload_Next == false)
                                {
                                    _NeedToDownload_Counter++;

                                    _NeedToDownload_Next = DownloadFileBW(ref _WebClient, _DictFilePath, _DictFilePath, MyLicensingInformation.Order.Details[i].Version_, ClueWebReference.TypeOfFile.Dictionary, ref _NeedToDownload_Error);
                                    if (_NeedToDownload_Error == true)
                                    {
                                        _NeedToDownload_Next = true;
                                    }
                                    else
                                    {
                                        if (_NeedToDownload_Next == false)
                                        {
                                            for (int k = 0; k < 1000; k++) 
                                            {
                                                Application.DoEvents();
                                            }
                                        }




                                         // After attempt six, a name such as "EnglishItalian"
                                         // becomes "Engl", so attempts seven to eleven request the
                                         // shorter name. Names of four characters or fewer are
                                         // left as they are.
                                         if (_NeedToDownload_Counter > 5)
                                         {
                                             string _DictFilePath_TryFileNameWithoutExtension = string.Empty;
                                             string _DictFilePath_TryFileName = string.Empty;
                                             try
                                             {
                                                 _DictFilePath_TryFileName = Path.GetFileNameWithoutExtension(_DictFilePath);
                                                 _DictFilePath_TryFileNameWithoutExtension = _DictFilePath_TryFileName.Replace(_ClueTestExtension, string.Empty);
                                             }
                                             catch
                                             {
                                                 _DictFilePath_TryFileNameWithoutExtension = string.Empty;
                                             }

                                             if (_DictFilePath_TryFileNameWithoutExtension.Length > 4)
                                             {


                                                 _DictFilePath_TryFileNameWithoutExtension = _DictFilePath_TryFileNameWithoutExtension.Substring(0, 4);
                                                 _DictFilePath = _DictFilePath.Replace(_DictFilePath_TryFileName, _DictFilePath_TryFileNameWithoutExtension);



                                             }
 

                                            
                                         }


                                        // The counter reaches 11 after the eleventh attempt, which
                                        // ends the loop whether or not any attempt succeeded. The
                                        // pass result is not changed by a failure here.
                                        if (_NeedToDownload_Counter > 10)
                                        {

                                            
                                            _NeedToDownload_Next = true;
                                        }



                                         
                                        Application.DoEvents();
                                    }


                                }
 
                            }

                        }

                        // Disposed once, after all details. The progress bar is then set to full
                        // and hidden.
                        _WebClient.Dispose();

                        //finish the visual
                        cUseful.DownloadDict_ProgressActual = cUseful.DownloadDict_ProgressMAX;
                        Application.DoEvents();
                        cUseful.DownloadDict_Visible = false;
                    }

                }
            }


            return _DownloadVocabolaryForMyOrder;

        }

        /// <summary>
        /// Lets a demo user choose which ordered dictionaries to download, once per licensing
        /// record: DoNotShowDictDemo is set and saved after the dialog, whatever its outcome. Every
        /// detail is first flagged IfDemoNotDownload and saved, so Cancel or an empty choice leaves
        /// all of them skipped. The names are sorted with cVocabolaryWigtherSorter and shown in
        /// fDictSelector. On OK, details whose BoughtDictionary matches a selected DictName,
        /// ignoring case, are unflagged and become the new Details; for details A, B, C and a
        /// choice of B, Details becomes {B}.
        /// </summary>
        private void SelectDemoDicts()
        {
            if (!MyLicensingInformation.DoNotShowDictDemo)
            {
                if ((MyLicensingInformation.Order.Count_ == -1 ) || (MyLicensingInformation.Order.IsDemoVersion == true ))
                {
                    if (MyLicensingInformation.Order.Details != null)
                    {
                        if (MyLicensingInformation.Order.Details.Length > 0)
                        {
                            int _cListcounter = -1;
                            // Fixed buffer of 999999 entries, trimmed to the real count below.
                            cList[] _cListToSelect = new cList[999999];
                            fDictSelector _fSelect = new fDictSelector();
                            try
                            {
                                for (int i = 0; i < MyLicensingInformation.Order.Details.Length; i++)
                                {
                                    _cListToSelect[++_cListcounter] = new cList(MyLicensingInformation.Order.Details[i].BoughtDictionary, MyLicensingInformation.Order.Details[i].DetailID);
                                    MyLicensingInformation.Order.Details[i].IfDemoNotDownload = true;
                                }
                                MyLicensingInformation.SaveThis(MyLicensingInformation);



                                cList[] _cListToSelect_ = new cList[_cListcounter + 1];
                                Array.Copy(_cListToSelect, _cListToSelect_, _cListcounter + 1);
                                Array.Sort(_cListToSelect_, new cVocabolaryWigtherSorter());


                                _fSelect.TheList = _cListToSelect_;
                                if (_fSelect.ShowDialog() == DialogResult.OK)
                                {
                                    if (_fSelect.TheSelectedList != null)
                                    {
                                        if (_fSelect.TheSelectedList.Length > 0)
                                        {
                                            int _cListcounter_ = -1;
                                            ClueLicenceWebReference.cOrderDetail[] _cListToSelect_Selected = new ClueLicenceWebReference.cOrderDetail[_fSelect.TheSelectedList.Length];
                                            for (int i = 0; i < MyLicensingInformation.Order.Details.Length; i++)
                                            {
                                                for (int j = 0; j < _fSelect.TheSelectedList.Length; j++)
                                                {
                                                    if (MyLicensingInformation.Order.Details[i].BoughtDictionary.Equals(_fSelect.TheSelectedList[j].DictName, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        MyLicensingInformation.Order.Details[i].IfDemoNotDownload = false;
                                                        _cListToSelect_Selected[++_cListcounter_] = MyLicensingInformation.Order.Details[i];
                                                    }
                                                }
                                            }


                                            if (_cListcounter_ > -1)
                                            {
                                                // The new Details array replaces the old one, so
                                                // unselected details drop out of the order held in
                                                // memory. The SaveThis after the dialog persists
                                                // this.
                                                MyLicensingInformation.Order.Details = new ClueLicenceWebReference.cOrderDetail[_cListcounter_ + 1];
                                                
                                                Array.Copy(_cListToSelect_Selected, MyLicensingInformation.Order.Details, _cListcounter_ + 1);
                                            }
                                        }                                     
                                    }

                                }
                            }
                            finally
                            {
                                _fSelect.Dispose();
                            }
                            MyLicensingInformation.DoNotShowDictDemo = true;
                            MyLicensingInformation.SaveThis(MyLicensingInformation);
                        }                        
                    }                  
                }

            } 
        }

        /// <summary>
        /// Reloads the stored record when there is none or when its VersionResult is null. If
        /// loading gives nothing, it creates a new record with the activation code, possibly
        /// prompting. Every exception is swallowed, so callers must still cope with a record that
        /// could not be loaded.
        /// </summary>
        public void LoadMyLicensingInformation()
        {
            try
            {
                if (MyLicensingInformation == null)
                {
                    MyLicensingInformation = MyLicensingInformation.LoadThis();
                }
                else
                {
                    if (MyLicensingInformation.VersionResult == null)
                    {
                        MyLicensingInformation = MyLicensingInformation.LoadThis();
                    }
                }


                if (MyLicensingInformation == null)
                {
                    MyLicensingInformation = new cLicensingInformation(Mode, this.ActivationCode());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Public entry for the application update check. It runs only when automatic updates are
        /// enabled and InternetAvaible(true) reports a connection. Threaded runs the check and any
        /// download on new threads. Force queries the service even when a recent answer is cached,
        /// and skips the restart question.
        /// </summary>
        public void CheckSoftwareUpdates(bool Threaded, bool Force)
        {
            if(Translator.csOtherStuff.AutomaticUpdates_Enabled == true)
            {
                if (cUsefulWS.InternetAvaible(true))
                {
                    if (Threaded)
                    {
                        Thread _thrd = null;

                        if (Force)
                        {
                            _thrd = new Thread(new ThreadStart(CheckSoftwareUpdates_Threaded_Force));
                        }
                        else
                        {
                            _thrd = new Thread(new ThreadStart(CheckSoftwareUpdates_Threaded));
                        }
                        _thrd.Start();
                    }
                    else
                    {
                        if (Force)
                        {
                            CheckSoftwareUpdates_NOTThreaded_Force();
                        }
                        else
                        {
                            CheckSoftwareUpdates_NOTThreaded();
                        }

                    }
                }
                
            }
        }

        /// <summary>
        /// ThreadStart takes no arguments, so each of these four wrappers fixes one Force and
        /// Threaded pair for CheckSoftwareUpdates_Go.
        /// </summary>
        private void CheckSoftwareUpdates_Threaded_Force()
        {
            CheckSoftwareUpdates_Go(true, true);
        }

        private void CheckSoftwareUpdates_Threaded()
        {
            CheckSoftwareUpdates_Go(false, true);
        }

        private void CheckSoftwareUpdates_NOTThreaded_Force()
        {
            CheckSoftwareUpdates_Go(true, false);
        }
        private void CheckSoftwareUpdates_NOTThreaded()
        {
            CheckSoftwareUpdates_Go(false, false);
        }

        /// <summary>
        /// The update download runs only when CheckSoftwareUpdates reports true: an update was
        /// found and, unless forced, the user answered Yes. With _Threaded the download gets its
        /// own thread, in addition to any thread the check is already on.
        /// </summary>
        private void CheckSoftwareUpdates_Go(bool _Force, bool _Threaded)
        {
            if (this.CheckSoftwareUpdates(_Force))
            {
                DoubleCheckFoApplicationUpdate(_Threaded);
            }
            
           
        }

        /// <summary>
        /// Repeats the AutomaticUpdates_Enabled gate and returns false when updates are disabled.
        /// </summary>
        private bool CheckSoftwareUpdates(bool Force)
        {
            bool _statusread = false;
            if (Translator.csOtherStuff.AutomaticUpdates_Enabled == true)
            {
                _statusread = CheckSoftwareUpdates_(Force);
            }
            return _statusread;
        }

        /// <summary>
        /// Finds application updates. The service is queried when there is no cached VersionResult,
        /// when the cached answer's Last_Downloaded_Update is more than 15 minutes behind the
        /// service clock, or when forced. After a no_error answer it records and saves
        /// LastUpdateCheck, then compares each offered entry with the product version of the file
        /// of that name in the executable's folder. Entries whose TypeOfProgram matches this host's
        /// start type and whose remote version is greater go into MyLicensingInformation.ToUpdate.
        /// It returns whether an update was found or, when not forced, whether the user chose to
        /// restart.
        /// </summary>
        private bool CheckSoftwareUpdates_(bool Force)
        {
            bool _statusread = false;

            if (Translator.csOtherStuff.AutomaticUpdates_Enabled == true)
            {
                bool _true_show = false;
                string _TypeOfStart_string = ClueTypeSelector.csTypeOfStart.GetTypeOfStart_ToString();
                ClueTypeSelector.csTypeOfStart.TypeOfStart _TypeOfStart_ = ClueTypeSelector.csTypeOfStart.GetTypeOfStart(string.Empty);
                try
                {
                    LoadMyLicensingInformation();


                    // Example of the cache rule: an answer with Last_Downloaded_Update at 10:00 is
                    // reused at 10:10 and replaced at 10:16.
                    bool _LookForNewVersion = MyLicensingInformation.VersionResult == null;
                    if (MyLicensingInformation.VersionResult != null)
                    {
                        if ((ClueUpdater.cUsefulWS.DateTimeNowFromWS - MyLicensingInformation.VersionResult.Last_Downloaded_Update).TotalMinutes > 15)
                        {
                            _LookForNewVersion = true;
                        }
                    }

                    if (Force)
                    {
                        _LookForNewVersion = true;
                    }

                    if (_LookForNewVersion)
                    {
                        ClueUpdater.ClueWebReference.DictionaryService _DictionaryService = new ClueUpdater.ClueWebReference.DictionaryService();
                        try
                        {
                            // The service call uses the proxy from cProxyGetter when there is one.
                            // The client is disposed even if the call throws.
                            IWebProxy _GiveMeProxy = cProxyGetter.GiveMeProxy();
                            if(_GiveMeProxy != null)
                            {
                                _DictionaryService.Proxy = _GiveMeProxy;
                            }
                           
                            MyLicensingInformation.VersionResult = _DictionaryService.CheckSoftwareUpdates();


                        }
                        finally
                        {
                            _DictionaryService.Dispose();
                        }
                    }


                    if ((cUsefulWS.DateTimeNowFromWS - MyLicensingInformation.LastUpdateCheck).TotalDays < 7)
                    {
                        this.HideAllNotification = true;
                    }
                    csGlobalInterfaceLinker.Say(Translator.Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, "Please wait, we are looking for software and vocabularies updates..."), Translator.csOtherStuff.AutomaticUpdates_Enabled);


                    if ((MyLicensingInformation.VersionResult != null) && (MyLicensingInformation.VersionResult.Result.Result == ClueUpdater.ClueWebReference.unform_answear.no_error))
                    {
                        //record the time that I saw
                        
                        MyLicensingInformation.LastUpdateCheck = ClueUpdater.cUsefulWS.DateTimeNowFromWS;


                        MyLicensingInformation.SaveThis(MyLicensingInformation);

                        if (MyLicensingInformation.VersionResult.CheckNewVersionResults != null)
                        {
                            if (MyLicensingInformation.VersionResult.CheckNewVersionResults.Length > 0)
                            {
                                // Index of the last collected entry. A value of -1 means nothing
                                // to update, which gives an empty ToUpdate below.
                                int _ToUpdateCounter = -1;
                                string _FolderToCompareFiles = System.IO.Path.GetDirectoryName(csSpecialF.System_Windows_Forms_Application_ExecutablePath);
                                MyLicensingInformation.SaveThis(MyLicensingInformation);

                                ClueUpdater.ClueWebReference.CheckNewVersionResultSingle[] _CheckNewVersionResultSingle = new ClueUpdater.ClueWebReference.CheckNewVersionResultSingle[MyLicensingInformation.VersionResult.CheckNewVersionResults.Length];

                                for (int i = 0; i < MyLicensingInformation.VersionResult.CheckNewVersionResults.Length; i++)
                                {

                                    try
                                    {
                                        string _ExeFullPath = System.IO.Path.Combine(_FolderToCompareFiles, MyLicensingInformation.VersionResult.CheckNewVersionResults[i].ExeName);


                                        // A missing executable makes GetVersionInfo throw. The
                                        // catch below skips only that entry, so the other entries
                                        // are still compared.
                                        System.Diagnostics.FileVersionInfo _FileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(_ExeFullPath);

                                        csVersion _RemoteVersion = new csVersion(MyLicensingInformation.VersionResult.CheckNewVersionResults[i].Version_);
                                        csVersion _LocalVersion = new csVersion(_FileVersionInfo.ProductMajorPart, _FileVersionInfo.ProductMinorPart, _FileVersionInfo.ProductBuildPart, _FileVersionInfo.ProductPrivatePart);
                                        if (_true_show)
                                        {
                                            csMessageBoxx.Show("REMOTE VERSION : " + _RemoteVersion.ToString() + "\nLOCAL VERSION : " + _LocalVersion.ToString(), "C.L.U.E.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }

                                        cUseful.Writeline_("REMOTE VERSION : " + _RemoteVersion.ToString());
                                        cUseful.Writeline_("LOCAL VERSION : " + _LocalVersion.ToString() + " with full path " + _ExeFullPath);

                                        if(MyLicensingInformation.VersionResult.CheckNewVersionResults[i].TypeOfProgram.Equals(_TypeOfStart_string, StringComparison.OrdinalIgnoreCase))
                                        {
                                            // An entry counts only when CompareTo ranks the remote
                                            // csVersion above the local product version, so an
                                            // equal build is left alone.
                                            if (_RemoteVersion.CompareTo(_LocalVersion) > 0)
                                            {
                                                cUseful.Writeline_("try update?");
                                                _ToUpdateCounter++;
                                                _CheckNewVersionResultSingle[_ToUpdateCounter] = MyLicensingInformation.VersionResult.CheckNewVersionResults[i];
                                                _statusread = true;
                                            }
                                        }
                                        

                                    }
                                    catch (Exception _exc)
                                    {
                                        if (_true_show)
                                        {
                                            csMessageBoxx.Show("There is an error during the update checker : " + _exc.Message, "C.L.U.E.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                    }

                                }




                                // Trims the buffer to the collected entries. With nothing
                                // collected this is an empty array, which
                                // _DownloadApplicationUpdate treats as nothing to do.
                                ClueUpdater.ClueWebReference.CheckNewVersionResultSingle[] _CheckNewVersionResultSinglesToupdate = new ClueUpdater.ClueWebReference.CheckNewVersionResultSingle[_ToUpdateCounter + 1];
                                Array.Copy(_CheckNewVersionResultSingle, _CheckNewVersionResultSinglesToupdate, _ToUpdateCounter + 1);

                                MyLicensingInformation.ToUpdate = _CheckNewVersionResultSinglesToupdate;



                            }


                        }
                    }



                }
                catch (Exception _exc)
                {
                    // Any failure, including a service error, reports no update. ToUpdate then
                    // keeps its earlier value.
                    _statusread = false;
                    cUseful.Writeline_(_exc.Message);
                    if (_true_show)
                    {
                        csMessageBoxx.Show("There is an error trying to find software updates : " + _exc.Message, "C.L.U.E.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                // Set before the restart question, so it reflects whether an update was found, not
                // the user's answer.
                csOtherStuff.UpdataAvailable = _statusread;

                if (_statusread)
                {
                    string _ErrorMessage = string.Empty;
                    // For these five start types the prompt adds a restart note and uses the
                    // question icon instead of the information icon.
                    if ((_TypeOfStart_ == csTypeOfStart.TypeOfStart.CHM) || (_TypeOfStart_ == csTypeOfStart.TypeOfStart.FlatText) || (_TypeOfStart_ == csTypeOfStart.TypeOfStart.Library) || (_TypeOfStart_ == csTypeOfStart.TypeOfStart.Search) || (_TypeOfStart_ == csTypeOfStart.TypeOfStart.ICE))
                    {
                        _ErrorMessage = "Application needs to be restarted";
                    }
                    
                    if (Force == false)
                    {
                        // Without Force, the user's answer replaces the result: No means the
                        // download step is skipped even though an update was found. This GetTrans
                        // call passes only the text, unlike the culture-keyed calls elsewhere.
                        _statusread = Translator.csMessageBoxx.Show("An update to the C.L.U.E. Application is available and has been downloaded.\n" + Translator.Translate.GetTrans("If you wish to restart the application now please click on 'Yes' else click on 'No'." + _ErrorMessage), "C.L.U.E.", MessageBoxButtons.YesNo, _ErrorMessage == string.Empty ? MessageBoxIcon.Information : MessageBoxIcon.Question, true, "SkipCancel", true).Equals(DialogResult.Yes);
                    }

                  
                }
                else
                {
                    // With no update found, Say reports that the application is current.
                    csGlobalInterfaceLinker.Say(Translator.Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, "Your Application is updated the lattest version."), Translator.csOtherStuff.AutomaticUpdates_Enabled);
                }
            }
            return _statusread;
        }

        /// <summary>
        /// Maps a major version to a step of tens on the 900 scale used by
        /// AmIEntitledForThisUpdate: major 1 gives 0, major 2 gives 10, major 3 gives 20.
        /// </summary>
        private int DepthOfVersion(int _Major)
        {
            int _DepthOfVersion = 0;
            try
            {
                _DepthOfVersion = (_Major - 1)*10;
            }
            catch
            {
                _DepthOfVersion = 0;
            }
            return _DepthOfVersion;
        }

        private bool AmIEntitledForThisUpdate(ClueUpdater.ClueWebReference.cVersion _OriginalVersion_)
        {
            bool _AmIEntitledForThisUpdate = false;
            if (this.MyLicensingInformation != null)
            {
                if (this.MyLicensingInformation.Order != null)
                {
                    double _ClientVersion = Math.Max(this.MyLicensingInformation.Order.BuyedVersion, 900);
                    double _ServerVersion = 900 + DepthOfVersion(_OriginalVersion_.Major) + _OriginalVersion_.Minor / 10 + _OriginalVersion_.Build / 1000 + _OriginalVersion_.Private / 100000;




                    _ClientVersion = _ClientVersion / 10;
                    _ServerVersion = _ServerVersion / 10;


                    // The text comes from Convert.ToString under the current culture. Taking two
                    // characters keeps the tens and units of values from 90 upward, such as "92"
                    // from 92.5.
                    string _s1 = Convert.ToString(_ClientVersion).Substring(0, 2);
                    string _s2 = Convert.ToString(_ServerVersion).Substring(0, 2);

                    Int32 _d1 = Convert.ToInt32(_s1);
                    Int32 _d2 = Convert.ToInt32(_s2);
                   
                    _AmIEntitledForThisUpdate = _d1 >= _d2;
                }
            }
            return _AmIEntitledForThisUpdate;


        }

        /// <summary>
        /// Repeats the enabled and connectivity gates, then downloads the queued updates on a new
        /// thread or inline.
        /// </summary>
        private void DoubleCheckFoApplicationUpdate(bool _Threaded)
        {
            if (Translator.csOtherStuff.AutomaticUpdates_Enabled == true)
            {
                if (cUsefulWS.InternetAvaible(true))
                {
             
                        if (_Threaded)
                        {
                            new Thread(new ThreadStart(DownloadApplicationUpdate)).Start();
                        }
                        else
                        {
                            DownloadApplicationUpdate();
                        }
                  
                }
            }
        }

        private void DownloadApplicationUpdate()
        {
            if (Translator.csOtherStuff.AutomaticUpdates_Enabled == true)
            {
               

                _DownloadApplicationUpdate();
            }
        }


        /// <summary>
        /// Installs each entry of MyLicensingInformation.ToUpdate that AmIEntitledForThisUpdate
        /// allows, skipping the rest without notice. Each allowed entry gets up to eleven
        /// DownloadFileBW attempts, with a message-pump pause after each failure; a successful
        /// attempt has already started the downloaded file. If any entry succeeded, notifications
        /// are hidden and the current process is killed. Nothing happens when BlockInternet is set
        /// or the list is null or empty.
        /// </summary>
        private void _DownloadApplicationUpdate()
        {
            if (Translator.csOtherStuff.BlockInternet == false)
            {
                 if ((MyLicensingInformation.ToUpdate != null) && (MyLicensingInformation.ToUpdate.Length > 0))
                {
                    bool _Need_To_Restart = false;
              
                    WebClient _WebClient = HttpGetClient();

                    csGlobalInterfaceLinker.Say(Translator.Translate.GetTrans("Downloading updates for C.L.U.E. Application ..."), Translator.csOtherStuff.AutomaticUpdates_Enabled);

                    cUseful.DownloadDict_ProgressActual = 0;
                    cUseful.DownloadDict_ProgressMAX = MyLicensingInformation.ToUpdate.Length;
                    for (int i = 0; i < MyLicensingInformation.ToUpdate.Length; i++) 
                    {
                        bool _NeedToDownload_Next = false;
                        int _NeedToDownload_Counter = 0;



                        cUseful.DownloadDict_ProgressActual = i;
                        cUseful.DownloadDict_Text = Translator.Translate.GetTrans("Updating Application");

                        if (cUseful.DownloadDict_Visible == false)
                        {
                            this.DoubleDictonaryDownload();
                        }


                        if (AmIEntitledForThisUpdate(MyLicensingInformation.ToUpdate[i].Version_))
                        {
                            while (_NeedToDownload_Next == false)
                            {
                                _NeedToDownload_Counter++;

                                // The entry's ExeName is sent as the file name and its
                                // URLFilesToDownload as the local source. Its cVersion is
                                // formatted by the overload below into the folder name.
                                _NeedToDownload_Next = DownloadFileBW(ref _WebClient, MyLicensingInformation.ToUpdate[i].ExeName, MyLicensingInformation.ToUpdate[i].URLFilesToDownload, MyLicensingInformation.ToUpdate[i].Version_, MyLicensingInformation.ToUpdate[i].TypeOfFile_);
                                if (_NeedToDownload_Next == true)
                                {
                                    _Need_To_Restart = true;
                                }

                                if (_NeedToDownload_Next == false)
                                {
                                    for (int k = 0; k < 1000; k++)
                                    {
                                        Application.DoEvents();
                                    }
                                }

                                if (_NeedToDownload_Counter > 10)
                                {
                                    _NeedToDownload_Next = true;
                                }

                                Application.DoEvents();
                            }
                        }
                       
                    }
                    _WebClient.Dispose();

                    //finish the visual
                    cUseful.DownloadDict_ProgressActual = cUseful.DownloadDict_ProgressMAX;
                    Application.DoEvents();
                    cUseful.DownloadDict_Visible = false;


                    if (_Need_To_Restart)
                    {

                        csGlobalInterfaceLinker.ForceHideNotify();

                         Process.GetCurrentProcess().Kill();
                    }
                }
            }
        }




        /// <summary>
        /// Writes the bytes unchanged, through the no-directory-structure variant, without gzip
        /// decoding.
        /// </summary>
        private bool Decompress(byte[] _Import, string saveFilePath)
        {
            return Decompress(_Import, saveFilePath, false);
        }

        private bool Decompress(byte[] _Import, string saveFilePath, bool UseDirectoryStructure)
        {
            if (UseDirectoryStructure)
            {
                return Decompress_UseDirectoryStructure(_Import, saveFilePath);
            }
            else
            {
                return Decompress_DontUseDirectoryStructure(_Import, saveFilePath);
            }
        }

        /// <summary>
        /// Inflates a gzip byte array in memory, reading 64 bytes at a time until Read returns 0.
        /// The GZipStream leaves the source stream open, so it is closed explicitly. Data that is
        /// not valid gzip makes Read throw.
        /// </summary>
        public static byte[] Decompress(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(data, 0, data.Length);
                ms.Position = 0;
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress, true))
                {
                    using (MemoryStream msreader = new MemoryStream())
                    {
                        byte[] buffer = new byte[0x40];
                        int readed = -1;
                        readed = zip.Read(buffer, 0, buffer.Length);

                        while (readed > 0)
                        {
                            msreader.Write(buffer, 0, readed);
                            readed = zip.Read(buffer, 0, buffer.Length);
                        }
                        zip.Close();
                        ms.Close();
                        return msreader.ToArray();
                    }
                }
            }

        }

        /// <summary>
        /// Gunzips _Import and writes the result to saveFilePath, replacing any existing file
        /// (FileMode.Create). The folder is created first, outside the try, so a failure there
        /// propagates to the caller. Failures while decoding or writing return false.
        /// </summary>
        private bool Decompress_UseDirectoryStructure(byte[] _Import, string saveFilePath)
        {
            bool _Decompress_UseDirectoryStructure = false;

            cIO.CreateFolderIfNotExists(Path.GetDirectoryName(saveFilePath), false, true);

            try
            {
                using (FileStream _FileStream = new FileStream(saveFilePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    BinaryWriter _BinaryWriter = new BinaryWriter(_FileStream);
                    _BinaryWriter.Write(Decompress(_Import));
                    _BinaryWriter.Close();
                    _FileStream.Close();
                }
                _Decompress_UseDirectoryStructure = true;
            }
            catch
            {
                _Decompress_UseDirectoryStructure = false;
            }
            return _Decompress_UseDirectoryStructure;
        }

        /// <summary>
        /// Writes _Import unchanged to saveFilePath, creating or overwriting the file. The folder
        /// step runs outside the try; write failures return false.
        /// </summary>
        private bool Decompress_DontUseDirectoryStructure(byte[] _Import, string saveFilePath)
        {
            bool _Decompress_DontUseDirectoryStructure = false;

            cIO.CreateFolderIfNotExists(Path.GetDirectoryName(saveFilePath), false, true);
            
            try
            {
                using (FileStream _FileStream = new FileStream(saveFilePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    BinaryWriter _BinaryWriter = new BinaryWriter(_FileStream);
                    _BinaryWriter.Write(_Import);
                    _BinaryWriter.Close();
                    _FileStream.Close();
                }
                _Decompress_DontUseDirectoryStructure = true;
            }
            catch
            {
                _Decompress_DontUseDirectoryStructure = false;
            }
            return _Decompress_DontUseDirectoryStructure;
        }

        private bool DownloadFileBW(ref WebClient _WebClient, string File, string Source, ClueUpdater.ClueWebReference.cVersion Version_, ClueWebReference.TypeOfFile TypeOfFile_)
        {
            string Version_2 = string.Empty;
            Version_2 += Version_.Major + "_";
            Version_2 += Version_.Minor + "_";
            Version_2 += Version_.Build + "_";
            Version_2 += Version_.Private;

            return DownloadFileBW(ref _WebClient, File, Source, Version_2, TypeOfFile_);
        }

        /// <summary>
        /// Integer versions become plain decimal text. All these overloads converge on the
        /// six-argument method.
        /// </summary>
        private bool DownloadFileBW(ref WebClient _WebClient, string File, string Source, int Version_, ClueWebReference.TypeOfFile TypeOfFile_)
        {
          
            return DownloadFileBW(ref _WebClient, File, Source, Convert.ToString(Version_), TypeOfFile_);
        }

        private bool DownloadFileBW(ref WebClient _WebClient, string File, string Source, int Version_, ClueWebReference.TypeOfFile TypeOfFile_, ref bool _Error)
        {
            return DownloadFileBW(ref _WebClient, File, Source, Convert.ToString(Version_), TypeOfFile_, ref _Error);
        }
        /// <summary>
        /// Passes a local error flag whose value is then dropped.
        /// </summary>
        private bool DownloadFileBW(ref WebClient _WebClient, string File, string Source, string Version_, ClueWebReference.TypeOfFile TypeOfFile_)
        {
            bool _DownloadFileBW = false;
            return DownloadFileBW(ref _WebClient, File, Source, Version_, TypeOfFile_, ref _DownloadFileBW);
        }
        /// <summary>
        /// Fetches one item. If the registry value NetworkBlockMemory reads "true" in any case, the
        /// HTML services are off; any other value, including the default "false", uses them. For
        /// dictionaries, the service is asked to prepare the .dsl0 and .env0 files for the order,
        /// and only the .dsl0 answer is checked. On Success both files are downloaded, and the
        /// result is true only if both arrive. For other types, the service is asked for the update
        /// with the activation code, and on Success the file is downloaded into the update folder
        /// and started. Every failure or exception returns false.
        /// </summary>
        private bool DownloadFileBW(ref WebClient _WebClient, string File, string Source, string Version_, ClueWebReference.TypeOfFile TypeOfFile_, ref bool _Error)
        {
            bool _DownloadFileBW = true;
            bool _UseHTMLServices = Convert.ToString(Translator.csOtherStuff.ReadRegistryKey("NetworkBlockMemory", "false")).Equals("true", StringComparison.OrdinalIgnoreCase) == false;

            _Error = false;

            string _result = "DownloadFileBW : SOURCE = " + Source +
                " | " + Version_ +
                " | " + TypeOfFile_ + " .";
            cUseful.Writeline_(_result);
            try
            {
                if (TypeOfFile_ == ClueWebReference.TypeOfFile.Dictionary)
                {


                    ClueLicenceWebReference.sFileDownloadResponse _fileToDownload = null;

                    if (_UseHTMLServices)
                    {
                        _fileToDownload = cUsefulWS.cLicenceServiceWrapper_.ls.DictionariesDownloadHTML_New(MyLicensingInformation.Order, System.IO.Path.GetFileName(Source) + ".dsl0");
                        cUsefulWS.cLicenceServiceWrapper_.ls.DictionariesDownloadHTML_New(MyLicensingInformation.Order, System.IO.Path.GetFileName(Source) + ".env0");
                    }
                    else
                    {
                        _fileToDownload = cUsefulWS.cLicenceServiceWrapper_.ls.DictionariesDownload(MyLicensingInformation.Order, System.IO.Path.GetFileName(Source) + ".dsl0");
                        cUsefulWS.cLicenceServiceWrapper_.ls.DictionariesDownload(MyLicensingInformation.Order, System.IO.Path.GetFileName(Source) + ".env0");
                    }

                  

                    if (_fileToDownload.State_ == ClueLicenceWebReference.FileDownloadState.Success)
                    {
                        // With Source "C:\Dicts\EnIt" the server name is "EnIt.dsl0" and the
                        // target is "C:\Dicts\EnIt.dsl0". When HTML services are on, both gain
                        // _ClueBINExtension, and the archive is extracted and deleted after the
                        // download.
                        bool _GotDsl0 = DownloadFileBW(ref _WebClient, TypeOfFile_, System.IO.Path.GetFileNameWithoutExtension(Source) + ".dsl0", Source + ".dsl0", _UseHTMLServices);
                        bool _GotEnv0 = DownloadFileBW(ref _WebClient, TypeOfFile_, System.IO.Path.GetFileNameWithoutExtension(Source) + ".env0", Source + ".env0", _UseHTMLServices);
                        if (!_GotDsl0)
                        {
                            cUseful.Writeline_("DownloadFileBW : Failed to get .dsl0 file");
                            _DownloadFileBW = false;
                        }

                        if (!_GotEnv0)
                        {
                            cUseful.Writeline_("DownloadFileBW : Failed to get .env0 file");
                            _DownloadFileBW = false;
                        }
                    }
                    else
                    {
                        _DownloadFileBW = false;
                    }
                }
                else
                {
                    string _DirectoryPart = Path.GetDirectoryName(Source);
                    cUseful.Writeline_(Source);
                    cUseful.Writeline_(_DirectoryPart);

                    // A bare file name gets the per-version folder under ApplicationUpdateFolder,
                    // such as ...\ApplicationUpdate\9_2_0_5. Any existing copy of that folder is
                    // deleted first, and a failed delete is only logged.
                    if (_DirectoryPart == string.Empty)
                    {
                        _DirectoryPart = this.ApplicationUpdateFolder();



                        _DirectoryPart = System.IO.Path.Combine(_DirectoryPart, Version_);

                        try
                        {
                            cUseful.Writeline_("LOCATION IS >>>>>> " + _DirectoryPart + ".");
                            System.IO.Directory.Delete(_DirectoryPart, true);
                        }
                        catch (Exception _exc)
                        {
                            cUseful.Writeline_(_exc.Message);
                        }



                    }

                    string Source_File = Source;

                    // ActivationCode(string) creates the folder. If that fails, the target is just
                    // the file name, relative to the current directory.
                    string Source_File_Full = Path.Combine(this.ActivationCode(_DirectoryPart), Source_File);

                    cUseful.Writeline_("CHEKC: SourceDownload_FileName is :" + Source_File);
                    cUseful.Writeline_("CHEKC: Source_File_Full is : " + Source_File_Full);

                    ClueLicenceWebReference.sFileDownloadResponse _fileToDownload = cUsefulWS.cLicenceServiceWrapper_.ls.UpdatesDownloadHTML(ActivationCode(), File, Source_File);

                    if (_fileToDownload.State_ == ClueLicenceWebReference.FileDownloadState.Success)
                    {
                        // Update files are requested under the name with _ClueExtension and saved
                        // to Source_File_Full without decompression. Only a successful download is
                        // started with Process.Start, and a failure to start also returns false.
                        bool _DownloadFileBW_UpdaterPath = DownloadFileBW(ref _WebClient, TypeOfFile_, System.IO.Path.GetFileNameWithoutExtension(Source_File_Full) + _ClueExtension, Source_File_Full, false, false);


                        if (!_DownloadFileBW_UpdaterPath)
                        {
                            cUseful.Writeline_("DownloadFileBW : Failed to get the update file");
                            _DownloadFileBW = false;
                        }

                        if (_DownloadFileBW)
                        {
                            try
                            {
                                System.Diagnostics.Process.Start(Source_File_Full);
                            }
                            catch
                            {
                                _DownloadFileBW = false;
                            }
                        }
                    }
                    else
                    {
                        _DownloadFileBW = false;
                    }


                }
            }
            catch (Exception _exc)
            {
                cUseful.Writeline_(_exc.Message);
                _DownloadFileBW = false;
            }

            return _DownloadFileBW;

        }

        /// <summary>
        /// Returns a new WebClient that uses the proxy from cProxyGetter when one is given, and the
        /// client's default proxy otherwise. Callers dispose it.
        /// </summary>
        private WebClient HttpGetClient()
        {
            WebClient _WebClient = new WebClient();
            IWebProxy _GiveMeProxy = cProxyGetter.GiveMeProxy();
            if (_GiveMeProxy != null)
            {
                _WebClient.Proxy = _GiveMeProxy;
            }
            return _WebClient;
        }
        private bool DownloadFileBW(ref WebClient _WebClient, ClueWebReference.TypeOfFile TypeOfFile_, string File, string Source, bool _UseHTMLServices)
        {
            return this.DownloadFileBW(ref _WebClient, TypeOfFile_, File, Source, true,_UseHTMLServices);
        }
        /// <summary>
        /// When Decompressfiles and the HTML services are both on, the server name and local path
        /// gain _ClueBINExtension. MyDownloadFile receives _UseHTMLServices as its decompress flag,
        /// so it extracts the archive only in the HTML case.
        /// </summary>
        private bool DownloadFileBW(ref  WebClient _WebClient, ClueWebReference.TypeOfFile TypeOfFile_, string File, string Source, bool Decompressfiles, bool _UseHTMLServices)
        {


            if (Decompressfiles)
            {
                if (_UseHTMLServices)
                {
                    File += _ClueBINExtension;
                    Source += _ClueBINExtension;
                }

            }




            return MyDownloadFile(ref _WebClient, TypeOfFile_, File, Source, _UseHTMLServices);
           
        }

        /// <summary>
        /// Two user-driven loops. The first creates the target folder; the second downloads from
        /// the server's dictionaries/ or updater/ folder to Source and, when asked, extracts the
        /// zip beside it and deletes it. A failure in either step shows a Yes/No box: Yes repeats
        /// that step and No calls KillApplication. The request is sent only when BlockInternet is
        /// off. Returns true once the download step completes.
        /// </summary>
        private bool MyDownloadFile(ref  WebClient _WebClient, ClueWebReference.TypeOfFile TypeOfFile_, string File, string Source, bool Decompressfiles)
        {
            bool _MyDownloadFile = false;
           
            bool _NeedToContinueBelow = true;

            bool _ForceCreateDirectory = true;

            while (true)
            {
                try
                {
                    if (_ForceCreateDirectory)
                    {
                        string _DirectoryPart = Path.GetDirectoryName(Source);
                         
                        cIO.CreateFolderIfNotExists(_DirectoryPart, true, true);
                    }
                }
                catch (Exception _exc)
                {
                    if (Translator.csMessageBoxx.Show("I failed to create the directory a specified directory : " + _exc.Message + "\n" + Translator.Translate.GetTrans("Do you want to try again?"), "C.L.U.E.", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, string.Empty, false).Equals(DialogResult.Yes))
                    {
                        continue;
                    }
                    Translator.csMessageBoxx.KillApplication();
                }
                break;
            }


            while (_NeedToContinueBelow)
            {
                try
                {
                    string _ServerFolder = string.Empty;
                    if (TypeOfFile_ == ClueWebReference.TypeOfFile.Dictionary)
                    {
                        _ServerFolder = "dictionaries/";
                    }
                    else
                    {
                        _ServerFolder = "updater/";
                    }

                    if (!csOtherStuff.BlockInternet)
                    {
                        _WebClient.DownloadFile("https://www.clue.it/" + _ServerFolder + File, Source);
                    }
                    if (Decompressfiles)
                    {
                        // Extraction goes to Source's own folder and removes the archive; its
                        // result is not checked.
                        Decompress_Call(Source, false, true);
                    }

                     _MyDownloadFile = true;
                }
                catch (Exception _exc)
                {
                    if (Translator.csMessageBoxx.Show("I failed " + Translator.Translate.GetTrans("to download the file") + " : " + _exc.Message + "\n" + Translator.Translate.GetTrans("Do you want to try again?"), "C.L.U.E.", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, string.Empty, false).Equals(DialogResult.Yes))
                    {
                        continue;
                    }
                    Translator.csMessageBoxx.KillApplication();
                }

                break;
            }
            return _MyDownloadFile;
        }


 
        /// <summary>
        /// Returns the last _count characters of _ob when it is a string at least that long:
        /// ("abcdef", 3) gives "def". Shorter strings come back whole, null stays null, and a
        /// non-string gives an empty string.
        /// </summary>
        private string FileNameInThisFolder(object _ob, int _count)
        {
            string _string="";
            try
            {
                _string = (string)_ob;

            }
            catch
            {
                _string = string.Empty;
            }

            if (_string!=null)
            {
                if (_string.Length >= _count)
                {
                    _string = _string.Substring(_string.Length - _count, _count);
                }
            }
            return _string;
        }

        /// <summary>
        /// Default use: extracts the zip, then starts the setup program found in it, and keeps the
        /// archive.
        /// </summary>
        private bool Decompress_Call(string Import)
        {
            return Decompress_Call(Import, true, false);
        }

        /// <summary>
        /// Extracts the zip into its own folder. When _DecompressShowProcess_ is set, the folder
        /// tree is searched for ClueSetup.exe and the first match is started. The result is true
        /// only in that case, so an extraction without a launch returns false. The archive is
        /// deleted afterward when requested, whether or not extraction worked, and delete errors
        /// are ignored.
        /// </summary>
        private bool Decompress_Call(string Import, bool _DecompressShowProcess_, bool _DeleteCompressedFile)
        {
            bool _Decompress_Call = false;
            string LocationFolder = Path.GetDirectoryName(Import);


            FastZip _FastZip = new FastZip();
           try
            {
                cIO.CreateFolderIfNotExists(LocationFolder, true, true);
            }
            catch
            {
                _Decompress_Call = false;
            }
           

            if (Directory.Exists(LocationFolder))
            {
                try
                {
                    _FastZip.ExtractZip(Import, LocationFolder, string.Empty);

                    if (_DecompressShowProcess_)
                    {
                        string[] _Files = Directory.GetFiles(LocationFolder, "ClueSetup.exe", SearchOption.AllDirectories);
                        if ((_Files != null) && (_Files.Length > 0))
                        {
                            Process.Start(_Files[0]);
                            _Decompress_Call = true;
                        }
                    }

                }
                catch
                {
                    _Decompress_Call = false;
                }
            }

            if (_DeleteCompressedFile)
            {
                if (System.IO.File.Exists(Import))
                {
                    try
                    {
                        System.IO.File.Delete(Import);
                    }
                    catch
                    {
                    }

                }
            }

            return _Decompress_Call;

        }

  
        /// <summary>
        /// Application.UserAppDataPath ends in a product-version folder, so its parent is a
        /// location shared by every installed version. Updates go in its ApplicationUpdate
        /// subfolder.
        /// </summary>
        public string ApplicationUpdateFolder()
        {
            return Directory.GetParent(System.Windows.Forms.Application.UserAppDataPath).FullName + "\\ApplicationUpdate";
        }


        /// <summary>
        /// Returns the stored code, or an empty string when the record or its code is null.
        /// </summary>
        public string GetActivationCode_PREC()
        {
            string _ActivationCode = string.Empty;
            try
            {

                _ActivationCode = MyLicensingInformation.ActivationCode.ToString();
            }
            catch
            {
                _ActivationCode = string.Empty;
            }
            return _ActivationCode;
        }

        /// <summary>
        /// Shows fLicenseCode until it yields something other than _NoActivationCode, telling the
        /// dialog whether no code is stored yet. OK with at least two characters returns the typed
        /// text; OK with less asks again. Retry, or closing the dialog when no code is stored,
        /// returns the fixed fallback code. Closing it when a code is stored asks again. An
        /// exception is logged and the dialog is shown again.
        /// </summary>
        public string GetActivationCode()
        {

            string _GetActivationCode = string.Empty;

            string _Message = _NoActivationCode;

            while (_Message == _NoActivationCode)
            {

                try
                {
                    _GetActivationCode = this.GetActivationCode_PREC();


                    fLicenseCode _frm_ActivationCode = new fLicenseCode(_GetActivationCode == string.Empty);
                    try
                    {
                        DialogResult _DialogResult = _frm_ActivationCode.ShowDialog();
                        if (_DialogResult == DialogResult.OK)
                        {
                            _Message = _frm_ActivationCode.ActivationCode;
                            if (_Message.Length < 2)
                            {
                                _Message = _NoActivationCode;
                            }
                        }
                        else if (_DialogResult == DialogResult.Retry)
                        {
                            _Message = "2RPYF-SDMBT-O8KMI-6I4WZ";
                        }
                        else if (_GetActivationCode == string.Empty)
                        {
                            _Message = "2RPYF-SDMBT-O8KMI-6I4WZ";
                        }
                        else
                        {
                            _Message = _NoActivationCode;
                        }
                    }
                    finally
                    {
                        _frm_ActivationCode.Dispose();
                    }
                }
                catch (Exception _exc)
                {
                    cUseful.Writeline_(_GetActivationCodeError + _exc.Message);
                }
            }

            
            return _Message;

        }

        /// <summary>
        /// True when any detail's BoughtDictionary equals CLName, ignoring case, and its
        /// UntilValidDate is not earlier than the service clock. The record is loaded first if the
        /// order is missing. With no order or no details the answer is false.
        /// </summary>
        public bool IsDictionaryEnabled(string CLName)
        {
            bool IsDictionaryEnabled = false;
            if (MyLicensingInformation.Order == null)
            {
                this.LoadMyLicensingInformation();
            }

            if (MyLicensingInformation.Order != null)
            {
                if (MyLicensingInformation.Order.Details != null)
                {
                    for (int i = 0; i < MyLicensingInformation.Order.Details.Length; i++)
                    {
                        if (MyLicensingInformation.Order.Details[i].BoughtDictionary.Equals(CLName, StringComparison.OrdinalIgnoreCase))
                        {
                            if (MyLicensingInformation.Order.Details[i].UntilValidDate >= cUsefulWS.DateTimeNowFromWS)
                            {
                                IsDictionaryEnabled = true;
                            }
                        }
                    }
                }

            }
            return IsDictionaryEnabled;
        }

       

        /// <summary>
        /// Cache of the dictionary names the service reports as published. It is fetched on first
        /// use and kept for the instance; a failed fetch leaves it null, so the next call tries
        /// again.
        /// </summary>
        private string[] DictsPublishedByClue = null;

        /// <summary>
        /// An exact match in the published list, ignoring case, makes the name acceptable.
        /// Otherwise the result is false, and the first published name that contains it is written
        /// to fullFilename_desired_name; that parameter is left untouched when no name does. An
        /// unavailable or empty list accepts every name.
        /// </summary>
        private bool NameIsOk(string fullFilename, ref string fullFilename_desired_name)
        {
            bool _NameIsOk = true;
            string _Name = System.IO.Path.GetFileNameWithoutExtension(fullFilename);

            if (DictsPublishedByClue == null)
            {
                try
                {
                    DictsPublishedByClue = ClueUpdater.cUsefulWS.cLicenceServiceWrapper_.ls.CreateThisDictIsPublishedByClue_New();
                }
                catch
                {
                }


            }

            if (DictsPublishedByClue != null)
            {
                if (DictsPublishedByClue.Length > 0)
                {
                    _NameIsOk = false;

                    for (int i = 0; i < DictsPublishedByClue.Length; i++)
                    {
                        if (DictsPublishedByClue[i].Equals(_Name, StringComparison.OrdinalIgnoreCase))
                        {
                            _NameIsOk = true;
                            break;
                        }
                    }

                    if (_NameIsOk == false)
                    {
                        for (int i = 0; i < DictsPublishedByClue.Length; i++)
                        {
                            if (DictsPublishedByClue[i].IndexOf(_Name, StringComparison.OrdinalIgnoreCase) > -1)
                            {
                                fullFilename_desired_name = DictsPublishedByClue[i];
                                break;
                            }
                        }
                    }

                }
            }


            return _NameIsOk;
        }

        /// <summary>
        /// Deletes DictionarySynchronizerLog.txt in the executable's folder at the start of each
        /// download loop; a failed delete is ignored.
        /// </summary>
        private void DeleteDownloadDictionariesLogFile()
        {
            string _TXT = System.IO.Path.GetDirectoryName(csSpecialF.System_Windows_Forms_Application_ExecutablePath) + "\\DictionarySynchronizerLog.txt";

            if (System.IO.File.Exists(_TXT))
            {
                try
                {
                    System.IO.File.Delete(_TXT);

                }
                catch
                {
                }
            }
        }
    }
}
