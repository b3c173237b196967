/*
 * The fields start from the saved proxy only when one is set; OK builds a fresh proxy from the
 * fields and saves it in place of the old one, while Cancel closes without saving anything.
 */
using System;
using System.Windows.Forms;

namespace ClueUpdater
{
    /// <summary>
    /// Asks for the proxy by hand; OK saves it through cProxyGetter.
    /// </summary>
    public partial class fProxySettings : Form
    {
        public fProxySettings()
        {
            InitializeComponent();
            cProxy p = cProxyGetter.LoadFromFile();
            if (p.IsSetted)
            {
                eAddress.Text = p.Address;
                eDomain.Text = p.Domain;
                eUser.Text = p.User;
                ePsw.Text = p.Psw;
                cbRemember.Checked = p.Remember;
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            cProxy p = new cProxy();
            p.Address = eAddress.Text.Trim();
            p.Domain = eDomain.Text;
            p.User = eUser.Text;
            p.Psw = ePsw.Text;
            p.Remember = cbRemember.Checked;
            // An address left blank or made only of spaces saves the proxy as not set, even when a
            // user or password was typed.
            p.IsSetted = p.Address != string.Empty;
            cProxyGetter.SaveToFile(p);
        }
    }
}
