namespace Translator
{
    /// <summary>
    /// No translation tables ship with the program, so every text is given back as it is.
    /// </summary>
    public static class Translate
    {
        public static string GetTrans(string Text)
        {
            return Text;
        }
        public static string GetTrans(string Culture, string Text)
        {
            return GetTrans(Text);
        }
    }
}
