namespace Translator
{
    public static class csConstInf
    {
        public const string strFullProductName = "C.L.U.E.";
        /// <summary>
        /// A file beside a dictionary with this extension marks the dictionary as to be updated.
        /// </summary>
        public const string strFlatFileMustBeUpdatedFileExtension = ".toupdate";
    }
}
