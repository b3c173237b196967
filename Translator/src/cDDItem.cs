namespace Translator
{
    /// <summary>
    /// A drop-down item: Value is the stored value, Text the shown one.
    /// </summary>
    public class cDDItem
    {
        public string Value { get; set; }
        public string Text { get; set; }

        public cDDItem(string Value_, string Text_)
        {
            Value = Value_;
            Text = Text_;
        }
        public override string ToString()
        {
            return Text;
        }
    }
}
