using System.Net;
using Translator;
using ClueUpdater.ClueLicenceWebReference;

namespace ClueUpdater
{
    /// <summary>
    /// The licence web service at its address, through the proxy cProxyGetter finds: ls with the
    /// default timeout, ls_WithTimeOut with the medium one.
    /// </summary>
    public class cLicenceServiceWrapper
    {
        private LicenceService _ls = null;
        private LicenceService _ls_WithTimeOut = null;

        public LicenceService ls
        {
            get
            {
                if (_ls == null) _ls = Create();
                return _ls;
            }
        }

        public LicenceService ls_WithTimeOut
        {
            get
            {
                if (_ls_WithTimeOut == null)
                {
                    _ls_WithTimeOut = Create();
                    _ls_WithTimeOut.Timeout = csOtherStuff.TCPTimeoutMedium;
                }
                return _ls_WithTimeOut;
            }
        }

        private LicenceService Create()
        {
            LicenceService l = new LicenceService();
            l.Url = csLicenceService.WSAddress;
            IWebProxy p = cProxyGetter.GiveMeProxy();
            if (p != null)
            {
                l.Proxy = p;
            }
            return l;
        }
    }
}
