namespace Translator
{
    /// <summary>
    /// Client setup: when Setted, the local copy of the dictionaries is refreshed at most once
    /// every Snooze days.
    /// </summary>
    public class cClueClientSetup
    {
        public bool Setted;
        public int Snooze;
    }
}
