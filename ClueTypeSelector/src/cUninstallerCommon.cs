using System.IO;

namespace ClueTypeSelector
{
    public static class cUninstallerCommon
    {
        /// <summary>
        /// The folder the licence server keeps its downloaded dictionaries in, under the given
        /// installation folder.
        /// </summary>
        public static string ClueServerAppData(string InstallationFolder)
        {
            return Path.Combine(InstallationFolder, "ServerAppData");
        }
    }
}
