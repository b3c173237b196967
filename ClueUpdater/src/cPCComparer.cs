using System;
using ClueUpdater.ClueLicenceWebReference;

namespace ClueUpdater
{
    /// <summary>
    /// How alike two PCs are: one decimal digit per matching field, from the hard disk (10000)
    /// through the PC name, user name and network name down to the OS (1).
    /// </summary>
    public class cPCComparer
    {
        public int Compare(cWhoAreYou x, cWhoAreYou y)
        {
            int n = 0;
            if (Same(x.HardDisk, y.HardDisk)) n += 10000;
            if (Same(x.PCName, y.PCName)) n += 1000;
            if (Same(x.UserName, y.UserName)) n += 100;
            if (Same(x.NetworkName, y.NetworkName)) n += 10;
            if (Same(x.OS, y.OS)) n += 1;
            return n;
        }

        private static bool Same(string a, string b)
        {
            return !string.IsNullOrEmpty(a) && a.Equals(b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
