/// <summary>
/// Shared static state: the main window and the loaded dictionary result.
/// </summary>
public static class AppState
{
    public static MainForm MainWindow;
    public static Clue.cSearchDictionary.sLoadDictionaryResult LoadResult;
    private static bool isFirstStart = true;
    public static bool isLocked = false;
}
