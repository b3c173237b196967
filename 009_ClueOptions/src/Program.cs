using System;
using System.Windows.Forms;

namespace ClueOptions
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new Translator.cCultureManager().RunApplication();
            Application.Run(new fOptions());
        }
    }
}
