namespace ClueUpdater
{
    public partial class cUpdater
    {
        /// <summary>
        /// Stands for "no code given yet" in GetActivationCode; no code looks like it.
        /// </summary>
        private string _NoActivationCode = "<no activation code>";
        private string _GetActivationCodeError = "GetActivationCode : ";
        private string _ClueExtension = ".exe";
        private string _ClueBINExtension = ".zip";
        private string _ClueTestExtension = "_test";
    }
}
