using System;

namespace Clue
{
    /// <summary>
    /// A dictionary in the chooser: shown by its description, its value is the dictionary name.
    /// </summary>
    public class cListBoxItemArray
    {
        public int Index;
        public string Description;
        public string Value;
        public int Weight;
        public string version = string.Empty;
        public int Count;
        public bool UseCountInDescription;
        public bool IsOffLine;
        public bool IsFloating;

        public cListBoxItemArray(int Index_, string Description_, string Value_, int Weight_)
        {
            Index = Index_;
            Description = Description_;
            Value = Value_;
            Weight = Weight_;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
