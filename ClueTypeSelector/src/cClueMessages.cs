/*
 * Shared message strings. They are static fields rather than constants, so they can be reassigned
 * at run time.
 */
namespace ClueTypeSelector
{
    public static class cClueMessages
    {
        public static string ClueDictionaryIsLocked = "The licence library is locked";
        public static string ThisSoftwareMustBeRestartedToBeReActivated = "This software must be restarted to be activated again.";
    }
}
