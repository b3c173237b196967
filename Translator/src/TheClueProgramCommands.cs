/*
 * Each constant is a switch name without its leading '/' or '-'; being const, its value is copied
 * into every assembly that uses it, so renaming a switch means rebuilding those assemblies too.
 */
namespace Translator
{
    /// <summary>
    /// Names of the command-line switches, as they are written after '/' or '-'.
    /// </summary>
    public static class TheClueProgramCommands
    {
        /// <summary>
        /// Each value is spelled exactly as its field name, case included.
        /// </summary>
        public const string ActivationCode = "ActivationCode";
        public const string AutomaticUpdates_Enabled = "AutomaticUpdates_Enabled";
        public const string Clear = "Clear";
        public const string CluePreferredPort = "CluePreferredPort";
        public const string CluePreferredServer = "CluePreferredServer";
        public const string Options = "Options";
        public const string PCNameClear = "PCNameClear";
        public const string Proxy = "Proxy";
        public const string ProxyPsw = "ProxyPsw";
        public const string ProxyUI = "ProxyUI";
        public const string ProxyUser = "ProxyUser";
        public const string WithBar = "WithBar";
        public const string WithDesktopShortcut = "WithDesktopShortcut";
        public const string WithStartMenu = "WithStartMenu";
    }
}
