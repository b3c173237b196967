namespace ClueTypeSelector
{
    public partial class cClueTypeSelector
    {
        /// <summary>
        /// Which dictionary folder: my = csSpecialF.AppData, UserAppDataPath = the per-user one.
        /// </summary>
        public enum eDictionaryFolder
        {
            my,
            UserAppDataPath
        }
    }
}
