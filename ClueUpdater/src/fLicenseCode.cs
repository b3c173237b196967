using System;
using System.Windows.Forms;

namespace ClueUpdater
{
    /// <summary>
    /// Asks for the activation code: OK gives the typed code, Retry (Demo) the demo code, Cancel
    /// gives up.
    /// </summary>
    public partial class fLicenseCode : Form
    {
        public fLicenseCode(bool NoActivationCodeYet)
        {
            InitializeComponent();
            if (!NoActivationCodeYet)
                lMessage.Text = "The code was not accepted. Please enter another one:";
        }

        public string ActivationCode
        {
            get { return tbCode.Text.Trim(); }
        }
    }
}
