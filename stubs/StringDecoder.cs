// Stand-in for the run-time string decoder of ClueClipboard, which is not part of this project.
// Each id stands for itself: the hidden string of id N is "N".

public static class StringDecoder
{
    public static string Decode(int id)
    {
        return id.ToString();
    }
}
