using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Clue
{
    /// <summary>
    /// Dictionary N in DataFolder is N.dv, one "headword TAB sense" line per sense sorted by
    /// headword ignoring case, and N.idx, "key=value" lines (Version, Encoding, Description,
    /// Description.culture). The position is the first line of the current headword; the
    /// definition cursor walks its senses.
    /// </summary>
    public class ClueDictionary
    {
        public string DataFolder = string.Empty;
        public string DictionaryName = string.Empty;
        public int DictVersion;
        public string ErrorText = string.Empty;

        private string _Encoding = string.Empty;
        private string[] _Words = new string[0];
        private string[] _Senses = new string[0];
        private int _Pos;
        private int _Def;

        public bool SetDictionary(string Name)
        {
            string ErrorData = string.Empty;
            return SetDictionary(Name, ref ErrorData);
        }

        /// <summary>
        /// Name may carry the .dv extension. On failure ErrorText and ErrorData say why, and the
        /// dictionary loaded before stays.
        /// </summary>
        public bool SetDictionary(string Name, ref string ErrorData)
        {
            if (Name.EndsWith(".dv", StringComparison.OrdinalIgnoreCase)) Name = Name.Substring(0, Name.Length - 3);
            try
            {
                Dictionary<string, string> idx = ReadIndex(Path.Combine(DataFolder, Name + ".idx"));
                string enc = idx.ContainsKey("Encoding") ? idx["Encoding"] : "UTF-8";
                string[] lines = File.ReadAllLines(Path.Combine(DataFolder, Name + ".dv"), Encoding.GetEncoding(enc));
                List<string> w = new List<string>();
                List<string> s = new List<string>();
                foreach (string l in lines)
                {
                    int t = l.IndexOf('\t');
                    if (t < 1) continue;
                    w.Add(l.Substring(0, t));
                    s.Add(l.Substring(t + 1));
                }
                int v = 0;
                if (idx.ContainsKey("Version")) int.TryParse(idx["Version"], out v);

                _Words = w.ToArray();
                _Senses = s.ToArray();
                _Encoding = enc;
                DictVersion = v;
                DictionaryName = Name;
                ErrorText = string.Empty;
                _Pos = 0;
                _Def = 0;
                return true;
            }
            catch (Exception ex)
            {
                ErrorText = ex.Message;
                ErrorData = ex.ToString();
                return false;
            }
        }

        public bool isUTF8()
        {
            return _Encoding.Replace("-", string.Empty).Equals("UTF8", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Places the position on the word, or on the first word after it (past the end when there
        /// is none), and says whether the word itself was found, ignoring case.
        /// </summary>
        public bool Lookup(string Word)
        {
            int lo = 0, hi = _Words.Length;
            while (lo < hi)
            {
                int m = (lo + hi) / 2;
                if (string.Compare(_Words[m], Word, StringComparison.OrdinalIgnoreCase) < 0) lo = m + 1; else hi = m;
            }
            _Pos = lo;
            _Def = 0;
            return lo < _Words.Length && Same(lo, Word);
        }

        /// <summary>
        /// Steps to the next headword; on the last one the position stays.
        /// </summary>
        public void ForwardWord()
        {
            if (_Pos >= _Words.Length) return;
            int i = _Pos;
            while (i < _Words.Length && Same(i, _Words[_Pos])) i++;
            if (i < _Words.Length) _Pos = i;
            _Def = 0;
        }

        /// <summary>
        /// Steps to the previous headword; on the first one the position stays.
        /// </summary>
        public void BackwardWord()
        {
            if (_Pos > 0) _Pos = GroupStart(_Pos - 1);
            _Def = 0;
        }

        public void ReadWord(ref string Word)
        {
            Word = _Pos < _Words.Length ? _Words[_Pos] : string.Empty;
        }

        /// <summary>
        /// Gives the headword and, in redirtypefile, the current sense; false when the headword
        /// has no more senses. The format holds no media, so the other arguments are empty.
        /// </summary>
        public bool ReadDefinition(ref string dword, ref string playfile, ref string pron_lang, ref string pronfile, ref string redirtypefile, ref string wordimg)
        {
            int i = _Pos + _Def;
            playfile = pron_lang = pronfile = wordimg = string.Empty;
            if (_Pos >= _Words.Length || i >= _Words.Length || !Same(i, _Words[_Pos])) return false;
            dword = _Words[i];
            redirtypefile = _Senses[i];
            return true;
        }

        public void ForwardDef()
        {
            _Def++;
        }

        public string DictNameToDescription(string Culture, string Name)
        {
            string Description = Name;
            DictNameToDescription(Culture, Name, ref Description);
            return Description;
        }

        /// <summary>
        /// Description.culture, else Description, from the first N.idx found in DataFolder, the
        /// dictionary folder or the application data folder. Without one, Description is the name.
        /// </summary>
        public void DictNameToDescription(string Culture, string Name, ref string Description)
        {
            Description = Name;
            foreach (string f in new string[] { DataFolder, GB.TheProgramOption.DictFileFolder, GB.ApplicationDataFolder() })
            {
                if (string.IsNullOrEmpty(f) || !File.Exists(Path.Combine(f, Name + ".idx"))) continue;
                Dictionary<string, string> idx = ReadIndex(Path.Combine(f, Name + ".idx"));
                if (idx.ContainsKey("Description." + Culture)) Description = idx["Description." + Culture];
                else if (idx.ContainsKey("Description")) Description = idx["Description"];
                break;
            }
        }

        private bool Same(int i, string Word)
        {
            return _Words[i].Equals(Word, StringComparison.OrdinalIgnoreCase);
        }

        private int GroupStart(int i)
        {
            while (i > 0 && Same(i - 1, _Words[i])) i--;
            return i;
        }

        private static Dictionary<string, string> ReadIndex(string File_)
        {
            Dictionary<string, string> res = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string l in File.ReadAllLines(File_, Encoding.UTF8))
            {
                int e = l.IndexOf('=');
                if (e > 0) res[l.Substring(0, e).Trim()] = l.Substring(e + 1).Trim();
            }
            return res;
        }
    }
}
