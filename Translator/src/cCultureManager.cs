using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Translator
{
    /// <summary>
    /// The user's language, kept in a file under the user's application data.
    /// </summary>
    public class cCultureManager
    {
        static readonly string[] Languages = { "en-US", "it-IT", "es-ES", "de-DE", "fr-FR" };

        string CultureFile
        {
            get { return Path.Combine(csSpecialF.MiscFolder_UserAppDataPath, "Culture.txt"); }
        }
        /// <summary>
        /// The saved culture name; the current UI culture's while none is saved.
        /// </summary>
        public string Culture
        {
            get
            {
                string s = cIO.StreamReader_ReadLine_And_Close(CultureFile).Trim();
                return s == string.Empty ? Thread.CurrentThread.CurrentUICulture.Name : s;
            }
            set
            {
                cIO.StreamWriter_Write_And_Close(CultureFile, false, value, true);
            }
        }
        /// <summary>Applies the saved culture to this (the UI) thread.</summary>
        public void RunApplication()
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Culture);
            }
            catch { }
        }
        public cDDItem[] GetLanguageList_cDDItem()
        {
            return Array.ConvertAll(Languages, l => new cDDItem(l, new CultureInfo(l).NativeName));
        }
        /// <summary>
        /// The language part of a culture name ("it-IT" gives "it"), lower case.
        /// </summary>
        public string LanguageToRL(string Culture_)
        {
            string s = (Culture_ ?? string.Empty).Trim().ToLowerInvariant();
            int i = s.IndexOf('-');
            return i < 0 ? s : s.Substring(0, i);
        }
    }
}
