// Stand-in for the maker's licence web service (the "ClueLicenceWebReference" web reference of
// ClueUpdater), which is not part of this project. It sends nothing and always refuses:
// every activation code (the demo code included) comes back as an errated order, no dictionary
// version is known and no file can be downloaded. Error reports go nowhere.
using System;
using System.Web.Services.Protocols;

namespace ClueUpdater.ClueLicenceWebReference
{
    public static class csLicenceService
    {
        public static string WSAddress = "http://localhost/LicenceService.asmx";
    }

    [System.Web.Services.WebServiceBinding(Name = "LicenceServiceSoap", Namespace = "http://tempuri.org/")]
    public class LicenceService : SoapHttpClientProtocol
    {
        public LicenceService()
        {
            this.Url = csLicenceService.WSAddress;
        }

        public bool WSIsAvaible()
        {
            return true;
        }

        public cOrder GetOrderByActivationCode_New(cWhoAreYou WhoAreYou, string ActivationCode)
        {
            cOrder o = new cOrder();
            o.IsCodeErrated = true;
            return o;
        }

        public cOrder TrasformToDorrelinOrder_New(cOrder Order)
        {
            return Order;
        }

        public IntResponse GetDictVersion_New(string BoughtDictionary)
        {
            IntResponse r = new IntResponse();
            r.Error_ = "Unknown dictionary";
            return r;
        }

        public sFileDownloadResponse DictionariesDownload(cOrder Order, string FileName)
        {
            return new sFileDownloadResponse();
        }

        public sFileDownloadResponse DictionariesDownloadHTML_New(cOrder Order, string FileName)
        {
            return new sFileDownloadResponse();
        }

        public sFileDownloadResponse UpdatesDownloadHTML(string ActivationCode, string File, string Source)
        {
            return new sFileDownloadResponse();
        }

        public string[] CreateThisDictIsPublishedByClue_New()
        {
            return new string[0];
        }

        public void SendErrorReport_New(string PCName, string Error)
        {
        }
    }

    public enum FileDownloadState { Refused, Success }

    [Serializable]
    public class sFileDownloadResponse
    {
        public FileDownloadState State_ = FileDownloadState.Refused;
    }

    [Serializable]
    public class IntResponse
    {
        public string Error_ = string.Empty;
        public int Value;
    }

    [Serializable]
    public class cWhoAreYou
    {
        public int ID;
        public int OrderID;
        public string OS;
        public string PCName;
        public string UserName;
        public string NetworkName;
        public string HardDisk;
        public bool Setted;
        public DateTime RowInserted;
    }

    [Serializable]
    public class cOrderDetail
    {
        public string BoughtDictionary;
        public int DetailID;
        public int Version_;
        public bool DefaultVisible;
        public bool IfDemoNotDownload;
        public DateTime UntilValidDate;
    }

    [Serializable]
    public class cOrder
    {
        public int Count_;
        public string CustomerName;
        public string dictionary_type_abbreviation;
        public double BuyedVersion;
        public bool IsDemoVersion;
        public bool IsCodeErrated;
        public bool IsNumberOfLicenceExceeded;
        public DateTime UntilValidDateOfSoftware;
        public cOrderDetail[] Details;
        public cWhoAreYou[] Pcs;
    }
}
