/*
 * A RichTextBox that, on every other mouse-up, takes the word under the pointer, selects it, and
 * either looks it up in a dictionary (right button) or quick-copies it with a tooltip (left
 * button). The dictionary is loaded lazily from DictionaryName_ through Init_ or LoadMainDict and
 * cached in TheDictionary. The cache is dropped when the vocabulary side changes or a reload is
 * asked for. A successful lookup replaces the shared GB.GlobFWL window with a new one that holds
 * every consecutive definition of the found headword. The move-word methods step the dictionary
 * cursor forward or backward and display the word they land on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace Clue
{
  public class RichTextBoxEX : RichTextBox
  {
    /// <summary>
    /// Incremented before the parity test, so the 1st, 3rd, 5th… mouse-up act and the others are
    /// ignored.
    /// </summary>
    private int numOfclick = 1;
    /// <summary>
    /// A null value means the dictionary must be loaded; setting it to null forces a reload on the
    /// next lookup.
    /// </summary>
    private ClueDictionary TheDictionary;

    /// <summary>
    /// Once set to true, it stays true, because the one-argument ShowLookupForWord only re-tests it
    /// while it is false.
    /// </summary>
    public bool IsQuadratic = false;
    private bool EnableLookUp_ = true;

    /// <summary>
    /// These six buffers are filled by ReadDefinition through ref and reused by each call.
    /// </summary>
    private string dword = String.Empty;
    private string playfile = String.Empty;
    private string pron_lang = String.Empty;
    private string pronfile = String.Empty;
    private string redirtypefile = String.Empty;
    private string wordimg = String.Empty;

    /// <summary>
    /// Holds the vocabulary side of the last load; a lookup with the other side discards the cached
    /// dictionary.
    /// </summary>
    public bool prevUseLeftVocabolary = false;

    public string DictionaryName_ = String.Empty;

    public enum SearchDirection { Forward, Backward }

    public ToolTip toolTip1 = new ToolTip();

    public RichTextBoxEX() : base()
    {
      // The flag starts true, so lookup on mouse-up is active from construction.
      SetMouseUpEvent(EnableLookUp_);
    }

    public bool EnableLookUp
    {
      get { return EnableLookUp_; }
      set
      {
        EnableLookUp_ = value;
        // Each assignment of true adds one subscription and each false removes one, because
        // delegate equality lets a new delegate match the one added earlier.
        SetMouseUpEvent(value);
      }
    }

    private void SetMouseUpEvent(bool mode)
    {
      if (mode)
      {
        this.MouseUp += new MouseEventHandler(RichTextBoxEX_MouseUp);
      }
      else
      {
        this.MouseUp -= new MouseEventHandler(RichTextBoxEX_MouseUp);
      }
    }

    public void Init_()
    {
      Init_(false);
    }


    /// <summary>
    /// Only acts when a name is set and nothing is loaded. For example, "dict_enit" becomes "enit",
    /// then "en" (left) or "it" (right), and finally "dict_enen" or "dict_itit". After "dict_" is
    /// removed, the name needs at least four characters or Substring throws.
    /// </summary>
    public void Init_(bool UseLeftVocabolary)
    {

      if (DictionaryName_ != String.Empty && TheDictionary == null)
      {
        string DictNameEN = String.Empty;

        try
        {
          DictNameEN = DictionaryName_;
        }
        catch
        {
          DictNameEN = String.Empty;
        }


        if (DictNameEN != String.Empty)
        {
          DictNameEN = DictNameEN.Replace("dict_", String.Empty);
          if (UseLeftVocabolary)
          {
            DictNameEN = DictNameEN.Substring(0, 2);
          }
          else
          {
            DictNameEN = DictNameEN.Substring(2, 2);
          }

          DictNameEN = "dict_" + DictNameEN + DictNameEN;

          LoadMainDict(DictNameEN);
        }

      }
    }

    /// <summary>
    /// Resolves the real base name in the dictionary folder and requires both its .cld and .clc
    /// files. On any failure a message box is shown and TheDictionary stays null.
    /// </summary>
    private void LoadMainDict(string DictNameEN)
    {
      cSearchDictionary sd = new cSearchDictionary();
      string SearchPattern = sd.GetDictCLNameLike(GB.TheProgramOption.DictFileFolder, DictNameEN);

      if (System.IO.File.Exists(System.IO.Path.Combine(GB.TheProgramOption.DictFileFolder, SearchPattern + ".cld")) && System.IO.File.Exists(System.IO.Path.Combine(GB.TheProgramOption.DictFileFolder, SearchPattern + ".clc")))
      {
        DictNameEN = SearchPattern;

        cSearchDictionary.sLoadDictionaryResult R = sd.LoadDict(0, DictNameEN, GB.TheProgramOption.DictFileFolder, "");
        if (R.AllRight)
        {
          TheDictionary = R.Dictionary;
        }
        else
        {

          Translator.csMessageBoxx.Show("In application Clue, " + "can't start the inline search:" + R.Error, "Clue Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

      }
      else
      {
        Translator.csMessageBoxx.Show("In application Clue, " + "can't start the inline search:" + "Missing main dictionary/dictionary index  (" + Translator.Translate.GetTrans(System.Threading.Thread.CurrentThread.CurrentUICulture.Parent.Name, "install main dictionary missing (CLD-CLC)"), "Clue Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    private string SearchWord(MouseEventArgs e)
    {
      return SearchWord(false, e);
    }

    /// <summary>
    /// The forward scan collects from the clicked index up to a space, newline or the end of the
    /// text. The backward scan prepends characters from the index before it. Only space and '\n'
    /// split words, so tabs and punctuation stay inside the word.
    /// </summary>
    private string SearchWord(bool AfterSelect, MouseEventArgs e)
    {
      bool NoStop = true;
      char C;
      string word = string.Empty;
      string tmp1 = string.Empty;
      string tmp2 = string.Empty;
      int curPos = this.GetCharIndexFromPosition(new System.Drawing.Point(e.X, e.Y));

      int I = -1;
      int SelStart = curPos;

      // For a left click with a non-empty selection, the existing selection is returned unchanged
      // and nothing is reselected.
      if (AfterSelect)
      {
        string TempSelT = SelectedText;
        try
        {
          if (TempSelT.Length > 0)
          {
            return TempSelT;
          }
        }
        catch
        {
          NoStop = true;
        }
      }

      while (NoStop)
      {
        I += 1;

        NoStop = curPos + I <= Text.Length - 1;
        if (NoStop)
        {

          C = Text[curPos + I];
          if (C != ' ' && C != '\n') tmp1 += C.ToString();
          NoStop = (C != ' ' && C != '\n');
        }
      }

      NoStop = true;
      I = 0;
      C = 'a';

      while (NoStop)
      {
        I -= 1;
        // SelStart is also decremented on the step that hits the delimiter, so it ends one before
        // the word start. In "ab cd", a click at index 3 stops at index 2, the word is "cd", and
        // Select(3, 2) follows.
        SelStart -= 1;
        NoStop = curPos + I >= 0;
        if (NoStop)
        {

          if (Text.Length > curPos + I)
          {

            C = Text[curPos + I];

            if (C != ' ' && C != '\n') tmp2 = C.ToString() + tmp2;

            NoStop = (C != ' ' && C != '\n');
          }
          else
          {
            NoStop = false;
          }

        }
      }

      word = tmp2 + tmp1;

      this.Select(SelStart + 1, word.Length);

      return word;
    }


    /// <summary>
    /// An empty string makes s[0] throw, and the catch then leaves the flag false.
    /// </summary>
    public bool ShowLookupForWord(string s)
    {
      if (!this.IsQuadratic)
      {
        try
        {
          if (s[0] == '[' && s[s.Length - 1] == ']') this.IsQuadratic = true;
        }
        catch
        {
          this.IsQuadratic = false;
        }
      }

      // IsQuadratic is passed here as the vocabulary-side argument.
      return ShowLookupForWord(s, this.IsQuadratic);
    }


    public bool ShowLookupForMoveWord(ref string s, SearchDirection d)
    {
      return ShowLookupForMoveWord(ref s, d, String.Empty);
    }

    /// <summary>
    /// A non-empty DictName__ only acts as a flag: the cache is dropped and reloaded from
    /// DictionaryName_, not from DictName__.
    /// </summary>
    public bool ShowLookupForMoveWord(ref string s, SearchDirection d, string DictName__)
    {
      bool found = false;
      bool forcelookup = false;

      string resultword = String.Empty;

      if (this.TheDictionary != null && DictName__ != String.Empty) TheDictionary = null;

      if (this.TheDictionary == null)
      {
        forcelookup = true;
        if (DictName__ == String.Empty)
        {
          Init_(this.prevUseLeftVocabolary);
        }
        else
        {
          LoadMainDict(this.DictionaryName_);
        }
      }

      if (this.TheDictionary != null)
      {
        // After a fresh load the cursor has no position yet, so Lookup(s) places it at s before
        // stepping.
        if (forcelookup) TheDictionary.Lookup(s);
        if (d == SearchDirection.Forward)
          TheDictionary.ForwardWord();
        else
          TheDictionary.BackwardWord();

        TheDictionary.ReadWord(ref resultword);
      }

      // ReloadDicts is true whenever DictionaryName_ is set, so the display reloads through Init_.
      // s is set to the empty string when nothing could be read.
      if (resultword != String.Empty)
        found = ShowLookupForWord(resultword, this.prevUseLeftVocabolary, this.DictionaryName_ != String.Empty);

      s = resultword;

      return found;
    }

    public bool ShowLookupForWord(string s, bool UseLeftVocabolary)
    {
      return ShowLookupForWord(s, UseLeftVocabolary, String.Empty, false);
    }

    public bool ShowLookupForWord(string s, bool UseLeftVocabolary, bool ReloadDicts)
    {
      return ShowLookupForWord(s, UseLeftVocabolary, String.Empty, ReloadDicts);
    }

    public bool ShowLookupForWord(string s, bool UseLeftVocabolary, string DictName__, bool ReloadDicts)
    {
      bool found = false;
      string NoSel = s;

      GB.LastRedondantDecl.Resetta();

      if (ReloadDicts) TheDictionary = null;


      if (s != String.Empty)
      {

        // Changing the vocabulary side invalidates the loaded dictionary.
        if (UseLeftVocabolary != prevUseLeftVocabolary) TheDictionary = null;
        prevUseLeftVocabolary = UseLeftVocabolary;


        if (this.TheDictionary == null)
        {

          if (DictName__ == String.Empty)
          {
            Init_(UseLeftVocabolary);
          }
          else
          {
            LoadMainDict(DictionaryName_);
          }
          // end TheDictionary == null
        }




        if (this.TheDictionary != null)
        {

          // The lookup uses the cleaned string, while the window receives the original s.
          string SS = GB.RemoveAllStrangeChar(s);

          found = TheDictionary.Lookup(SS);

          if (!found)
          {
            string Parola = "Not_found";
            Parola = Translator.Translate.GetTrans(System.Threading.Thread.CurrentThread.CurrentUICulture.Parent.Name, Parola);
            Parola += " : " + SS;
            Translator.csMessageBoxx.Show("In application Clue, " + "RichTextBoxEx." + Parola, "Clue Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, GB.TheProgramOption.TopMost, true);
          }
          else
          {
            try
            {
              // Any exception from an absent or already disposed window is swallowed, so the first
              // lookup works with no previous window.
              GB.GlobFWL.Visible = false;
              GB.GlobFWL.Close();
              GB.GlobFWL.Dispose();
            }
            catch { }
            Application.DoEvents();

            GB.GlobFWL = new fWordLookup(DictionaryName_, s, NoSel, this.prevUseLeftVocabolary);

            GB.GlobFWL.richTextBox1.IsQuadratic = this.IsQuadratic;
            string t = s;
            if (!NoSel.Equals(s)) t = s + " <- " + NoSel;

            GB.ProgramOptions po = GB.TheProgramOption;

            bool FirstSenseRead = false;

            bool read = true;

            GB.GlobFWL.Text = t;

            cRTF myRTF = new cRTF(po);

            // The first definition read fixes the headword in s. Reading continues while
            // definitions exist and their word equals it ignoring case. For entries "Bank",
            // "bank", "banker", the first two are rendered and the loop stops at "banker".
            while (read)
            {
              read = TheDictionary.ReadDefinition(ref dword, ref playfile, ref pron_lang, ref pronfile, ref redirtypefile, ref wordimg);

              if (!FirstSenseRead)
              {
                FirstSenseRead = true;
                s = dword;
              }


              if (read) read = dword.Equals(s, StringComparison.OrdinalIgnoreCase);

              if (read)
              {
                GB.DecodeRawWordRTF(po, ref myRTF, ref GB.GlobFWL.richTextBox1, ref dword, ref playfile, ref pron_lang, ref pronfile, ref redirtypefile, ref wordimg);
                // Advancing after each rendered definition is what lets the next ReadDefinition
                // return a new entry.
                TheDictionary.ForwardDef();
              }


            }

            // Puts the caret at the top so the window opens on the first definition.
            GB.GlobFWL.richTextBox1.SelectionStart = 0;

            GB.GlobFWL.Show();

          }


          // end this.TheDictionary != null
        }



        // end if s != String.Empty
      }

      return found;
    }

    private void RichTextBoxEX_MouseUp(object sender, MouseEventArgs e)
    {
      numOfclick += 1;

      if (numOfclick % 2 == 0)
      {

        // Only a left click reuses an existing selection; a right click always reselects the word
        // under the pointer.
        string UserWord = SearchWord(e.Button == MouseButtons.Left, e);

        if (UserWord != null)
        {
          if (UserWord.Equals("autotooltip", StringComparison.OrdinalIgnoreCase))
          {
            // IndexOf is case-sensitive although the match above ignores case, so a differently
            // cased keyword may give -1 here.
            int h = this.Text.IndexOf("autotooltip");
            if (h > -1)
            {
              // The value starts after the keyword and the one separator that follows it.
              int K = "autotooltip".Length;

              string tmp1 = String.Empty;

              char C = 'a';
              bool NoStop = true;

              while (NoStop)
              {
                // K is increased before each read, so the first character read is h + 12. For
                // "autotooltip 500 x" this collects "500".
                K += 1;

                if (this.Text.Length > h + K)
                {

                  C = this.Text[h + K];
                  if (C != ' ' && C != '\n') tmp1 += C.ToString();
                  NoStop = (C != ' ' && C != '\n');
                }
                else
                {
                  NoStop = false;
                }
              }

              // The control is searched for on the parent form and its children. A missing form, a
              // missing control or a control that is not a TextBox is ignored.
              try
              {
                ((TextBox)this.FindForm().Controls.Find("txtAutoToolTipDelay", true)[0]).Text = tmp1;
              }
              catch
              {
                Application.DoEvents();
              }
            }
          }
          else
          {
            if (e.Button == MouseButtons.Right) this.ShowLookupForWord(UserWord);
            if (e.Button == MouseButtons.Left)
            {
              // The quick copy runs only when nothing is selected or the selection equals the
              // word, ignoring case.
              bool selpiena = true;
              string SelT = this.SelectedText;

              if (SelT != String.Empty) selpiena = UserWord.Equals(SelT, StringComparison.OrdinalIgnoreCase);
              if (selpiena)
              {
                try
                {

                  GB.DoQuickCopy(ref this.toolTip1, UserWord, this, this.PointToClient(MousePosition).X,
                                 this.PointToClient(MousePosition).Y);

                }
                catch
                {
                  // If the overload that takes this control throws, the overload without the
                  // control is tried instead.
                  GB.DoQuickCopy(ref this.toolTip1, UserWord, this.PointToClient(MousePosition).X,
                                this.PointToClient(MousePosition).Y);
                }
              }
            }
          }


        }
      }
    }
  }
}
