/*
 * Enables visual styles, calls RunApplication on a new cCultureManager, and only then runs
 * fOptions as the main window.
 */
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
            new Translator.cCultureManager().RunApplication();
            Application.Run(new fOptions());
        }
    }
}
