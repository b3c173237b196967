using System;

namespace Clue
{
    /// <summary>
    /// A sort weight from the two language codes of a dictionary ("ITEN", "dict_enit",
    /// "MABS-ITEN-2"): the user's language first, then the list below; lower sorts first.
    /// </summary>
    public class cVocabolaryWigther
    {
        private static readonly string[] Languages = { "EN", "IT", "DE", "FR", "ES", "PT" };

        public int GetWForD(string d)
        {
            string c = (d ?? string.Empty).ToUpperInvariant().Replace("DICT_", string.Empty).Replace("MABS-", string.Empty);
            return LanguageWeight(c, 0) * 100 + LanguageWeight(c, 2);
        }

        private int LanguageWeight(string c, int p)
        {
            if (c.Length < p + 2) return 99;
            string l = c.Substring(p, 2);
            if (l.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase)) return 0;
            int i = Array.IndexOf(Languages, l);
            return i < 0 ? 99 : i + 1;
        }
    }
}
