// Stand-in for the maker's update web service (the "ClueWebReference" web reference of
// ClueUpdater), which is not part of this project. It sends nothing: CheckSoftwareUpdates
// answers no_error, with no newer program, checked now.
using System;
using System.Web.Services.Protocols;

namespace ClueUpdater.ClueWebReference
{
    [System.Web.Services.WebServiceBinding(Name = "DictionaryServiceSoap", Namespace = "http://tempuri.org/")]
    public class DictionaryService : SoapHttpClientProtocol
    {
        public CheckNewVersionResult CheckSoftwareUpdates()
        {
            CheckNewVersionResult r = new CheckNewVersionResult();
            r.Result = new UnformAnswer();
            r.Result.Result = unform_answear.no_error;
            r.CheckNewVersionResults = new CheckNewVersionResultSingle[0];
            r.Last_Downloaded_Update = DateTime.Now;
            return r;
        }
    }

    public enum unform_answear { no_error, error }

    public enum TypeOfFile { Dictionary, Program }

    [Serializable]
    public class UnformAnswer
    {
        public unform_answear Result;
    }

    [Serializable]
    public class cVersion
    {
        public int Major;
        public int Minor;
        public int Build;
        public int Private;
    }

    [Serializable]
    public class CheckNewVersionResultSingle
    {
        public string ExeName;
        public string TypeOfProgram;
        public string URLFilesToDownload;
        public TypeOfFile TypeOfFile_;
        public cVersion Version_;
    }

    [Serializable]
    public class CheckNewVersionResult
    {
        public UnformAnswer Result;
        public DateTime Last_Downloaded_Update;
        public CheckNewVersionResultSingle[] CheckNewVersionResults;
    }
}
