using System;
using Translator;

namespace ClueUpdater
{
    public static class cUsefulWS
    {
        public static cLicenceServiceWrapper cLicenceServiceWrapper_ = new cLicenceServiceWrapper();

        /// <summary>
        /// The licence web service has no clock of its own to ask, so this is the local time.
        /// </summary>
        public static DateTime DateTimeNowFromWS
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Whether the licence web service answers: never while internet is blocked. UseProxy
        /// tries through the proxy cProxyGetter finds (which may ask the user for one); otherwise
        /// only the direct connection is tried.
        /// </summary>
        public static bool InternetAvaible(bool UseProxy)
        {
            if (csOtherStuff.BlockInternet)
                return false;
            return cProxyGetter.TestThis(UseProxy ? cProxyGetter.GiveMeProxy() : null);
        }
    }
}
