using System;
using System.Drawing;

namespace ClueOptions
{
    /// <summary>
    /// A font family row of lbFonts, drawn in its own font and colour.
    /// </summary>
    public class Info
    {
        public string _item;
        public Color _color;
        public Font _font;

        public Info(string item, Color color, Font font)
        {
            _item = item;
            _color = color;
            _font = font;
        }
        public override string ToString()
        {
            return _item;
        }
    }
}
