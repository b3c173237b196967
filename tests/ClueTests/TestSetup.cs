using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The programs keep their options and licence files in shared per-user folders, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestPaths
{
    static string Here([CallerFilePath] string path = "") { return path; }

    public static string Root
    {
        get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Here()), "..", "..")); }
    }

    public static string Dictionaries
    {
        get { return Path.Combine(Root, "data", "dictionaries"); }
    }
}
