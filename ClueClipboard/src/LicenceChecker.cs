/*
 * Asks a licence server, through cConnector, to validate or release this machine's licence and
 * records the server's answer in the global program options. A request is sent only when the
 * program was started as Generator and the dictionary folder exists. Each request carries a fresh
 * numeric GUID, the local IPv4 address and a cached machine key. A reply counts only when it
 * echoes that GUID.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ClueLicenceServerConnector;

public sealed class LicenceChecker
{
    #region Class Data      

    #region Type

    public enum LicenceState { kOk, kValid, kNoValid };

    #endregion

    #region Data Members

    private Clue.GB.ProgramOptions ProgOption = Clue.GB.TheProgramOption;

    #endregion

    #region Constructor

    public LicenceChecker()
    {
    }
    #endregion

    #endregion

    #region Code

    #region Private Method

    /// <summary>
    /// Returns false when reading DictFileFolder throws or when the path does not exist; an empty
    /// path also fails the check.
    /// </summary>
    private bool TestFolderValid()
    {
        bool bRet = false;
        string dictionaryDir = string.Empty;
        try
        {
            dictionaryDir = Clue.GB.TheProgramOption.DictFileFolder;
        }
        catch
        {
            dictionaryDir = string.Empty;
        }
        bRet = Directory.Exists(dictionaryDir);
        return bRet;
    }

    /// <summary>
    /// Keeps the last IPv4 address in the host's list. If there is none, or the DNS lookup throws,
    /// the decoded default string is returned.
    /// </summary>
    private string GetLocalIP()
    {
        string str = StringDecoder.Decode(14112888);
        try
        {
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    str = ip.ToString();
                }
            }
        }
        catch
        {
        }
        return str;
    }

    /// <summary>
    /// Builds the key once from the machine name and MachineGuid, creating that GUID only if it is
    /// empty. Later calls return the cached MachineKey.
    /// </summary>
    private string GetMachineGUID()
    {
        bool bCreate = true;
        string strRet = MachineIdentity.MachineKey;
        if (strRet != null && strRet != string.Empty)
        {
            bCreate = false;
        }
        if (bCreate)
        {
            if (MachineIdentity.MachineGuid == string.Empty)
            {
                MachineIdentity.MachineGuid = new Translator.cNumericGuid().StringNumericGuid;
            }
            strRet = System.Environment.MachineName + StringDecoder.Decode(14112854) + MachineIdentity.MachineGuid + StringDecoder.Decode(14112932);
            MachineIdentity.MachineKey = strRet;
        }
        return strRet;
    }

    /// <summary>
    /// Result: kNoValid when no request is sent, kOk when a request is sent without a matching
    /// reply, and kValid when the reply's GUID equals the one sent.
    /// </summary>
    private LicenceState RequestLicence(ClueLicenceClasses.cRequest.eTypeOfRequest TypeOfRequest, string additionalMessage)
    {
        LicenceState eResult = LicenceState.kNoValid;
        if (this.ProgOption.AppTypeOfStart == Clue.GB.eTypeOfStart.Generator && this.TestFolderValid())
        {
            eResult = LicenceState.kOk;
            int iResult = -1;
            string deviceGuid = new Translator.cNumericGuid().StringNumericGuid;
            // Reuses the request stored in the options, or creates one if there is none.
            ClueLicenceClasses.cRequest reqCurrent = this.ProgOption.Request;
            if ((object)reqCurrent == null)
            {
                reqCurrent = new ClueLicenceClasses.cRequest();

            }
            cConnector conn = new cConnector(Clue.GB.TheProgramOption.WindowsServiceServerIP);

            reqCurrent.Guid_ = deviceGuid;
            reqCurrent.TypeOfRequest = TypeOfRequest;
            reqCurrent.Alive = new ClueLicenceClasses.cAlive(this.GetLocalIP(), this.GetMachineGUID(), iResult, additionalMessage);
            string strServerIp = this.ProgOption.WindowsServiceServerIP;
            // The options fields are passed by ref, so the connector can update the folder, server
            // address, expiry, customer, demo flag and bought dictionaries.
            ClueLicenceClasses.cRequest resp = conn.CreteRequest(ref this.ProgOption.DictFileFolder_, ref strServerIp, ref reqCurrent, ref this.ProgOption.UntilValidDateOfSoftware, ref this.ProgOption.CustomerName, ref this.ProgOption.PcRowInserted, ref this.ProgOption.IsDemoVersion_, ref this.ProgOption.BuyedDicts);
            this.ProgOption.WindowsServiceServerIP = strServerIp;

            // The GUID match ties the reply to this request; any other reply leaves the result at
            // kOk.
            if ((object)resp != null && resp.Guid_.Equals(deviceGuid))
            {
                // Re-reads the global options, sets Request to the reply and stores the options
                // back.
                this.ProgOption = Clue.GB.TheProgramOption;
                // Updating with response
                this.ProgOption.Request = resp;
                Clue.GB.TheProgramOption = this.ProgOption;
                eResult = LicenceState.kValid;
            }
        }
        return eResult;
    }

    #endregion

    #region Public Method

    /// <summary>
    /// kOk, where a request was sent but no matching reply came, also counts as unlicensed here.
    /// </summary>
    public bool IsLicensed()
    {
        return this.RequestLicence(ClueLicenceClasses.cRequest.eTypeOfRequest.Validate, string.Empty) == LicenceState.kValid;
    }

    public void ReleaseLicence()
    {
        // The outcome of the release is ignored.
        this.RequestLicence(ClueLicenceClasses.cRequest.eTypeOfRequest.Release, string.Empty);
    }

    #endregion

    #endregion
}
