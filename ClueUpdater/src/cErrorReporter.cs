using System;
using System.Windows.Forms;
using Translator;

namespace ClueUpdater
{
    public class cErrorReporter
    {
        public cErrorReporter()
        {
        }

        /// <summary>
        /// Logs the error, shows it, and reports it to the licence web service.
        /// </summary>
        public void ShowErrorAndSendToWS(Exception ex)
        {
            csOtherStuff.WriteError_Clue_Documents(ex);
            csMessageBoxx.Show(ex.Message, MessageBoxIcon.Error);
            SendToWS(ex);
        }

        /// <summary>
        /// Any failure to report is only written to the download log.
        /// </summary>
        public void SendToWS(Exception ex)
        {
            try
            {
                if (cUsefulWS.InternetAvaible(false))
                    cUsefulWS.cLicenceServiceWrapper_.ls_WithTimeOut.SendErrorReport_New(Environment.MachineName, ex.ToString());
            }
            catch (Exception _exc)
            {
                cUseful.Writeline_("SendToWS : " + _exc.Message);
            }
        }
    }
}
