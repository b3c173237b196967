/*
 * Chooses a web proxy for calls to the licence web service, and compares four-part version
 * numbers. GiveMeProxy returns null while either NULL marker file exists. Otherwise
 * GiveMeProxyWorker tries candidates in a fixed order: the saved config, a direct connection, the
 * default-credential proxy, the request-default proxy, an empty cProxy and finally a settings
 * dialog. TestThis checks each candidate by asking the service whether it is available, and
 * SaveToFile stores the winners. The chosen proxy is cached in the static CurrentProxy for the
 * rest of the process, and csVersion orders Major.Minor.Build.Private values part by part.
 */
using System;
using System.Threading;
using Translator;
using System.Net;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Security.Cryptography;
using System.Management;
using ClueUpdater.ClueWebReference;

namespace ClueUpdater
{
    public static class cProxyGetter
    {
        static cProxyGetter()
        {

        }

        /// <summary>
        /// The worker sets this to true before any test runs, so every later call returns the
        /// cached CurrentProxy, even when that is null. There is no locking around this shared
        /// static state.
        /// </summary>
        public static bool CurrentProxy_Setted = false;
        public static IWebProxy CurrentProxy;

        /// <summary>
        /// Removes only the two saved proxy configs and leaves the NULL marker files in place.
        /// Delete failures are swallowed, so a locked file just stays.
        /// </summary>
        public static void DeleteFile()
        {
            if (File.Exists(csSpecialF.ConfigProxyFile1))
                try { File.Delete(csSpecialF.ConfigProxyFile1); }
                catch { }

            if (File.Exists(csSpecialF.ConfigProxyFile2))
                try { File.Delete(csSpecialF.ConfigProxyFile2); }
                catch { }
        }
        /// <summary>
        /// True when any of the four proxy files exists. WhatShouldBeDone uses this to skip both
        /// guessing and the dialog when some choice is already on disk.
        /// </summary>
        private static bool IsThereAnyConfig()
        {
            bool n = false;
            if (File.Exists(csSpecialF.ConfigProxyFile1))
                n = true;
            if (File.Exists(csSpecialF.ConfigProxyFile2))
                n = true;
            if (File.Exists(csSpecialF.ConfigProxyFileNULL))
                n = true;
            if (File.Exists(csSpecialF.ConfigProxyFileNULL2))
                n = true;

            return n;
        }

        /// <summary>
        /// A failure to create the folder is logged but does not stop the save. A null proxy goes
        /// through WriteEmptyProxyFile, and the method then returns false whatever that wrote.
        /// Because of the short-circuit ||, ConfigProxyFile2 is written only when writing
        /// ConfigProxyFile1 fails.
        /// </summary>
        public static bool SaveToFile(cProxy p)
        {
            bool n = false;
            try
            {
                cIO.CreateFolderIfNotExists(csSpecialF.MiscFolder_UserAppDataPath, true, true);
            }
            catch (Exception ex)
            {
                csOtherStuff.WriteError_Clue_Documents(ex);
            }
            if (p == null)
            {
                csOtherStuff.WriteEmptyProxyFile();
            }
            else
            {
                n = cIO.FileStream_Serialize_And_Close(csSpecialF.ConfigProxyFile1, p) || cIO.FileStream_Serialize_And_Close(csSpecialF.ConfigProxyFile2, p);
            }
            return n;
        }

        public static cProxy LoadFromFile()
        {
            return LoadFromFile(false);
        }
        /// <summary>
        /// ExistsChecked lets a caller that has already checked for a file skip that test.
        /// ConfigProxyFile1 wins over ConfigProxyFile2. A failed read or a failed cast is
        /// swallowed, and the caller gets a fresh cProxy, so the result is never null.
        /// </summary>
        private static cProxy LoadFromFile(bool ExistsChecked)
        {
            bool n = ExistsChecked;
            var r = new cProxy();
            if (!n)
                n = File.Exists(csSpecialF.ConfigProxyFile1) || File.Exists(csSpecialF.ConfigProxyFile2);
            if (n)
                if (File.Exists(csSpecialF.ConfigProxyFile1))
                {
                    try
                    {
                        r = (cProxy)cIO.FileStream_DeSerialize_And_Close(csSpecialF.ConfigProxyFile1);
                    }
                    catch { }
                }
                else if (File.Exists(csSpecialF.ConfigProxyFile2))
                {
                    try
                    {
                        r = (cProxy)cIO.FileStream_DeSerialize_And_Close(csSpecialF.ConfigProxyFile2);
                    }
                    catch { }
                }
            return r;
        }
        /// <summary>
        /// ex1 only fills the ref parameter, and its value is discarded.
        /// </summary>
        public static IWebProxy cProxyToWebProxy(cProxy p)
        {
            Exception ex1 = new Exception();
            return cProxyToWebProxy(p, ref ex1);
        }
        /// <summary>
        /// p must not be null, because IsGood is read first. A good proxy becomes a WebProxy that
        /// bypasses local addresses, using the user, password and domain as credentials. If
        /// building it throws, the exception goes into ex and null is returned. Otherwise
        /// UseDefault takes priority over UseIE, and with neither flag set the result is null.
        /// </summary>
        public static IWebProxy cProxyToWebProxy(cProxy p, ref Exception ex)
        {
            if (p.IsGood())
            {
                {
                    WebProxy returnValue = default(WebProxy);
                    {
                        try
                        {
                            var defaultProxy = new WebProxy(p.Address, true);
                            defaultProxy.Credentials = new NetworkCredential(p.User, p.Psw, p.Domain);
                            returnValue = defaultProxy;
                        }
                        catch (Exception Ex)
                        {
                            ex = Ex;
                        }
                        return returnValue;
                    }
                }
            }
            else if (p.UseDefault)
            {
                return MineProxy();
            }
            else if (p.UseIE)
            {
                return IEProxy();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This is the last resort in the worker's chain. It first shows a diagnostic message, then
        /// returns null in client or server mode or when any proxy file exists. The dialog appears
        /// only when Proxy_UI is All, or when it is All__except_other_threads_ outside
        /// ConfigurationMode, and never when ImCDVersion is set. Afterwards the method converts
        /// whatever config is now on disk.
        /// </summary>
        private static IWebProxy WhatShouldBeDone()
        {
            string sText = string.Empty;
            sText = sText + Environment.NewLine + "IMACLIENT" + " = " + (csOtherStuff.IMACLIENT).ToString() + Environment.NewLine;
            sText = sText + "IMASERVER" + " = " + (csOtherStuff.IMASERVER).ToString() + Environment.NewLine;
            sText = sText + "IsThereAnyConfig() " + " = " + (IsThereAnyConfig()).ToString();
            csMessageBoxx.Show(true, "PROXY CHECK :" + sText);

            if (csOtherStuff.IMACLIENT || csOtherStuff.IMASERVER)
                return null;

            if (IsThereAnyConfig())
                return null;

            bool AskProxySettings = false;
            if (csOtherStuff.ConfigurationMode == false && csOtherStuff.Proxy_UI == csOtherStuff.eProxy_UI.All__except_other_threads_)
                AskProxySettings = true;
            if (csOtherStuff.Proxy_UI == csOtherStuff.eProxy_UI.All)
                AskProxySettings = true;

            if (AskProxySettings && !csOtherStuff.ImCDVersion)
            {
                var _Proxy__Setting = new fProxySettings();
                try
                {
                    _Proxy__Setting.ShowDialog();
                }
                finally
                {
                    _Proxy__Setting.Dispose();
                }
            }
            return cProxyToWebProxy(LoadFromFile());
        }
        /// <summary>
        /// This WebProxy has no address, but it carries the process's default credentials.
        /// </summary>
        private static IWebProxy MineProxy()
        {
            var a = new WebProxy();
            a.Credentials = CredentialCache.DefaultCredentials;
            return a;
        }
        /// <summary>
        /// WebRequest.Create sends nothing, so only the proxy the new request picks up by default
        /// is read. The result is null when BlockInternet is set or creation throws.
        /// </summary>
        public static IWebProxy IEProxy()
        {
            IWebProxy returnValue = null;
            if (csOtherStuff.BlockInternet == false)
            {
                try
                {
                    var myWebRequest = (HttpWebRequest)WebRequest.Create("http://www.bing.com");
                    returnValue = myWebRequest.Proxy;
                }
                catch { }
            }
            return returnValue;
        }
        public static bool TestThis(IWebProxy Proxy)
        {
            Exception ex1 = new Exception();
            return TestThis(Proxy, ref ex1);
        }
        /// <summary>
        /// Returns false without any network access when BlockInternet is set. Setting
        /// Expect100Continue through ServicePointManager changes it for the whole process, not just
        /// this call. Any exception is stored in ex and leaves the result false, and the service
        /// client is disposed even when the call fails.
        /// </summary>
        public static bool TestThis(IWebProxy Proxy, ref Exception ex)
        {
            bool returnValue = false;
            if (!csOtherStuff.BlockInternet)
                try
                {
                    ServicePointManager.Expect100Continue = false;
                    var CLW = new ClueLicenceWebReference.LicenceService();
                    try
                    {
                        CLW.Proxy = Proxy;
                        CLW.Url = ClueLicenceWebReference.csLicenceService.WSAddress;
                        CLW.Timeout = csOtherStuff.TCPTimeoutMedium;
                        returnValue = CLW.WSIsAvaible();
                    }
                    finally
                    {
                        CLW.Dispose();
                    }
                }
                catch (Exception Ex)
                {
                    ex = Ex;
                }
            return returnValue;
        }

        /// <summary>
        /// The marker files are checked on every call, before the cache, so creating one later
        /// turns discovery off right away.
        /// </summary>
        public static IWebProxy GiveMeProxy()
        {
            if (File.Exists(csSpecialF.ConfigProxyFileNULL))
            {
                csMessageBoxx.Show(true, "ProxyDiscovery is not needed. ConfigProxyFileNULL exist.");
                return null;
            }

            if (File.Exists(csSpecialF.ConfigProxyFileNULL2))
            {
                csMessageBoxx.Show(true, "ProxyDiscovery is not needed. ConfigProxyFileNULL2 exist.");
                return null;
            }
            return GiveMeProxyWorker();
        }
        /// <summary>
        /// Each fallback is tried only if the one before it failed its TestThis check. Each success
        /// except the last two is saved, so the next run starts from it through the config-file
        /// branch.
        /// </summary>
        private static IWebProxy GiveMeProxyWorker()
        {
            if (!CurrentProxy_Setted)
            {
                bool success = false;
                CurrentProxy_Setted = true;
                if (File.Exists(csSpecialF.ConfigProxyFile1))
                {
                    var p = LoadFromFile(ExistsChecked: true);
                    CurrentProxy = cProxyToWebProxy(p);
                    success = TestThis(CurrentProxy);
                    csMessageBoxx.Show(true, "Test Self Proxy " + csSpecialF.ConfigProxyFile1 + " _ " + success);
                    // ForceContinue counts the saved proxy as working even when its test failed,
                    // which skips the whole fallback chain.
                    if (p.ForceContinue)
                        success = true;
                }
                else if (File.Exists(csSpecialF.ConfigProxyFile2))
                {
                    var p = LoadFromFile(ExistsChecked: true);
                    CurrentProxy = cProxyToWebProxy(p);
                    success = TestThis(CurrentProxy);
                    csMessageBoxx.Show(true, "Test Self Proxy " + csSpecialF.ConfigProxyFile2 + " _ " + success);
                    if (p.ForceContinue)
                        success = true;
                }
                if (!success)
                {
                    // A null proxy is tested first, and when it works SaveToFile(null) records
                    // that, leaving CurrentProxy null.
                    if (TestThis(null))
                    {
                        //Eğer hali hazırda proxy tanımı olmadan WS'ya erişebiliyorsa herhangi bir şey yapmaya gerek yok.
                        SaveToFile(null);
                        CurrentProxy = null;
                        csMessageBoxx.Show(true, "Test No Proxy _ True");
                    }
                    else
                    {
                        var CurrentProxy_MineProxy = MineProxy();
                        if (TestThis(CurrentProxy_MineProxy))
                        {
                            csMessageBoxx.Show(true, "Test Default Proxy _ True");
                            SaveToFile(new cProxy(true));
                            CurrentProxy = CurrentProxy_MineProxy;
                        }
                        else
                        {
                            var CurrentProxy_IEProxy = IEProxy();
                            if (TestThis(CurrentProxy_IEProxy))
                            {
                                csMessageBoxx.Show(true, "Test IE Proxy _ True");
                                SaveToFile(new cProxy(false, true));
                                CurrentProxy = CurrentProxy_IEProxy;
                            }
                            else
                            {
                                csMessageBoxx.Show(true, "No proxy needed... i mean proxy wont work.");
                                // A conversion of an empty cProxy is tested here, and unlike the
                                // earlier successes it is not saved.
                                if (TestThis(cProxyToWebProxy(new cProxy())))
                                {
                                    CurrentProxy = cProxyToWebProxy(new cProxy());
                                    csMessageBoxx.Show(true, "Test No Proxy, Again _ True");
                                }
                                else
                                {
                                    csMessageBoxx.Show(true, "Ok time to guess correct proxy.");
                                    // Whatever WhatShouldBeDone returns, including null, is cached
                                    // as the final answer.
                                    CurrentProxy = WhatShouldBeDone();
                                }
                            }
                        }
                    }
                }
            }
            return CurrentProxy;
        }
    }
}

namespace ClueUpdater
{
	public class csVersion : IComparable
	{
		public int Major;
		public int Minor;
		public int Build;
		public int Private;
		
		public csVersion() : this(0, 0, 0, 0)
		{
		}
		public csVersion(ClueWebReference.cVersion v) : this(v.Major, v.Minor, v.Build, v.Private)
		{
		}
		public csVersion(int Major_, int Minor_, int Build_, int Private_)
		{
			Major = Major_;
			Minor = Minor_;
			Build = Build_;
			Private = Private_;
		}
		
		public override string ToString()
		{
			string rtv = string.Empty;
			rtv = rtv + Convert.ToString(Major) + ".";
			rtv = rtv + Convert.ToString(Minor) + ".";
			rtv = rtv + Convert.ToString(Build) + ".";
			rtv = rtv + Convert.ToString(Private);
			return rtv;
		}
		
		/// <summary>
		/// A null or non-csVersion argument makes the cast or the typed compare throw. That
		/// exception is caught, and the result 0 means "equal".
		/// </summary>
		public int CompareTo(object obj)
		{
			int rtv = 0;
            try
            {
                var K = (csVersion)obj;
                rtv = CompareTo(K);
            }
            catch
            {
                rtv = 0;
            }
			return rtv;
		}
		public int CompareTo(csVersion obj)
		{
			int rtv = 0;
			
			if (Major > obj.Major)
				rtv = 1;
			if (Major < obj.Major)
				rtv = -1;
				
			if (Major == obj.Major) {
                if (Minor > obj.Minor)
					rtv = 1;
				if (Minor < obj.Minor)
					rtv = -1;
					
				if (Minor == obj.Minor) {
                    if (Build > obj.Build)
						rtv = 1;
					if (Build < obj.Build)
						rtv = -1;
						
					if (Build == obj.Build) {
                        if (Private > obj.Private)
							rtv = 1;
						if (Private < obj.Private)
							rtv = -1;
							
						if (Private == obj.Private)
							rtv = 0;
					}
				}
			}
			return rtv;
		}
    }

	
}
