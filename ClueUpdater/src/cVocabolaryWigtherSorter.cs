using System;
using System.Collections;
using Clue;
using ClueLicenceClasses;

namespace ClueUpdater
{
    /// <summary>
    /// Orders dictionaries by the weight of their languages, then by name.
    /// </summary>
    public class cVocabolaryWigtherSorter : IComparer
    {
        private cVocabolaryWigther cvw = new cVocabolaryWigther();

        public int Compare(object x, object y)
        {
            string a = ((cList)x).DictName;
            string b = ((cList)y).DictName;
            int n = cvw.GetWForD(a).CompareTo(cvw.GetWForD(b));
            return n != 0 ? n : string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
