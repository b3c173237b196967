using System;
using System.Windows.Forms;

static class Program
{
    /// <summary>
    /// The licence server must grant the licence before the dictionary can be chosen; it is
    /// released when the program ends.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        (new Translator.cCultureManager()).RunApplication();

        LicenceChecker licenceChecker = new LicenceChecker();
        if (!licenceChecker.IsLicensed())
        {
            Translator.csMessageBoxx.Show(Translator.Translate.GetTrans("No valid licence: the licence server did not grant one."), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return;
        }
        Application.Run(new StartupForm());
        licenceChecker.ReleaseLicence();
    }
}
