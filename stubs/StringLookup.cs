// Stand-in for the run-time string table of the shipped programs, which is not part of this project.
// Each id stands for itself: the hidden string of id N is "N".

public static class StringLookup
{
    public static string Get(int id)
    {
        return id.ToString();
    }

    public static string GetString(int id)
    {
        return id.ToString();
    }
}
