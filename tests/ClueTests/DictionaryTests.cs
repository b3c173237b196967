/*
 * Checks the dictionary layer against the sample dictionaries in TestPaths.Dictionaries. It covers
 * lookup and stepping in ClueDictionary, loading through cSearchDictionary, the options store
 * behind GB.TheProgramOption, the list of usable dictionaries, and the rich-text display of senses
 * with their colours. Every test in the process shares one options file, so each test that touches
 * the options deletes the file first, through SampleOptions or directly. Senses are stored with
 * markers such as {G}, {D}, {U} and {E}; the display strips them and uses the colours of the same
 * names in ProgramColors.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Clue;
using Xunit;

public class DictionaryTests
{
    static string NewTempDir()
    {
        // A new GUID per call keeps the temporary folders of separate runs apart.
        string d = Path.Combine(Path.GetTempPath(), "DictionaryTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d);
        return d;
    }

    // Options as the tests start them: the sample dictionaries, no start type chosen yet.
    static GB.ProgramOptions SampleOptions()
    {
        File.Delete(GB.ApplicationOptionsFile(false));
        GB.ProgramOptions po = GB.TheProgramOption;
        // The options are not stored here; callers assign them to GB.TheProgramOption when the
        // test needs them saved.
        po.DictFileFolder = TestPaths.Dictionaries;
        return po;
    }

    static ClueDictionary Open(string name)
    {
        ClueDictionary d = new ClueDictionary();
        d.DataFolder = TestPaths.Dictionaries;
        // SetDictionary returns false when the files are missing, as the missing-name case below
        // shows. Asserting here makes the test fail at the open rather than at the first lookup.
        Assert.True(d.SetDictionary(name));
        return d;
    }

    [Fact]
    public void Lookup_HitOrNextWord()
    {
        ClueDictionary d = Open("dict_enen");
        string w = null;
        // Lookup ignores case and returns true on a hit. On a miss it still moves to the next
        // headword, so "kite" lands on "light".
        Assert.True(d.Lookup("RUN"));
        d.ReadWord(ref w);
        Assert.Equal("run", w);
        Assert.False(d.Lookup("kite"));
        d.ReadWord(ref w);
        Assert.Equal("light", w);
        // Past the last word there is no word; a step back lands on the last one.
        Assert.False(d.Lookup("zebra"));
        d.ReadWord(ref w);
        // Past the end, ReadWord gives an empty string.
        Assert.Equal(string.Empty, w);
        d.BackwardWord();
        d.ReadWord(ref w);
        Assert.Equal("window", w);

        ClueDictionary missing = new ClueDictionary();
        missing.DataFolder = TestPaths.Dictionaries;
        Assert.False(missing.SetDictionary("dict_xxyy"));
        Assert.NotEqual(string.Empty, missing.ErrorText);
    }

    [Fact]
    public void Stepping_AndAllSensesOfAHeadword()
    {
        // The name may also be given with its .dv extension.
        ClueDictionary d = Open("dict_enen.dv");
        Assert.Equal(3, d.DictVersion);
        Assert.True(d.isUTF8());
        string w = null, play = null, lang = null, pron = null, sense = null, img = null;
        Assert.True(d.Lookup("light"));
        // The sample headwords run house, light, run, so one step forward from light is run and
        // two steps back from there are house.
        d.ForwardWord();
        d.ReadWord(ref w);
        Assert.Equal("run", w);
        d.BackwardWord();
        d.BackwardWord();
        d.ReadWord(ref w);
        Assert.Equal("house", w);
        d.Lookup("apple");
        // Stepping back from the first headword stays on it.
        d.BackwardWord();
        d.ReadWord(ref w);
        Assert.Equal("apple", w);

        d.Lookup("run");
        var senses = new System.Collections.Generic.List<string>();
        // Each call returns one sense of the current headword and ForwardDef moves to the next
        // one; after the last sense the call returns false and the loop ends.
        while (d.ReadDefinition(ref w, ref play, ref lang, ref pron, ref sense, ref img))
        {
            Assert.Equal("run", w);
            // The sample has no sound, language, pronunciation or image parts, so all four come
            // back empty.
            Assert.Equal(string.Empty, play + lang + pron + img);
            senses.Add(sense);
            d.ForwardDef();
        }
        Assert.Equal(new[] { "{G}v. {D}to move fast on foot", "{G}v. {D}to manage {U}(a business) {E}she runs a shop" }, senses);
        // The senses are read again after a step away and back.
        d.ForwardWord();
        d.BackwardWord();
        Assert.True(d.ReadDefinition(ref w, ref play, ref lang, ref pron, ref sense, ref img));
        Assert.Equal("{G}v. {D}to move fast on foot", sense);
    }

    [Fact]
    public void LoadDict_SampleAndMissingName()
    {
        cSearchDictionary.sLoadDictionaryResult r = new cSearchDictionary().LoadDict(0, "dict_enit", TestPaths.Dictionaries, "");
        Assert.True(r.AllRight);
        // The version text joins the format version and the encoding.
        Assert.Equal("Ver. 3 - Utf-8", r.Version);
        Assert.True(r.Dictionary.Lookup("cat"));

        r = new cSearchDictionary().LoadDict(0, "dict_xxyy", TestPaths.Dictionaries, "");
        Assert.False(r.AllRight);
        Assert.Equal(cSearchDictionary.eErrorType.DictionaryNotFound, r.ErrorType);
        Assert.Null(r.Dictionary);

        // With no folder, the desktop program looks in its own folder.
        r = new cSearchDictionary().LoadDict(0, "dict_xxyy", string.Empty, "", true);
        // The error text names the path that was tried: the executable's folder, a backslash, and
        // the name with a trailing dot.
        Assert.Contains("File=" + Path.GetDirectoryName(Application.ExecutablePath) + "\\dict_xxyy.", r.Error);
    }

    [Fact]
    public void Options_DefaultsSaveAndLoad()
    {
        GB.TheProgramOption_Maintein_Request = false; // the options dialog's tests leave it set
        File.Delete(GB.ApplicationOptionsFile(false));
        GB.ProgramOptions po = GB.TheProgramOption;
        // With no file, the getter gives the defaults and reports IsFirstTime.
        Assert.True(po.IsFirstTime);
        Assert.Equal(GB.ApplicationDataFolder(), po.DictFileFolder);
        Assert.Equal(GB.eTypeOfStart.Undefined, po.AppTypeOfStart);
        Assert.Equal(Color.DarkBlue, po.ProgramColors.D);
        Assert.Equal(Color.FromArgb(214, 233, 244), po.ProgramColors.SelectedRow);
        Assert.Equal(Translator.csOtherStuff.DefaultClueFont.Size, po.Fonts.Size);
        Assert.Equal(string.Empty, po.CustomerName);

        po.DictFileFolder = TestPaths.Dictionaries;
        po.BuyedDicts = new[] { "dict_enit" };
        po.ProgramColors.U = Color.Red;
        po.Fonts = new Font(FontFamily.GenericSerif, 14f);
        po.UntilValidDateOfSoftware = new DateTime(2031, 1, 2);
        po.Request = new ClueLicenceClasses.cRequest("TUTTE", ClueLicenceClasses.cRequest.eTypeOfRequest.ths);
        // The assignment writes the options file at once.
        GB.TheProgramOption = po;
        Assert.True(File.Exists(GB.ApplicationOptionsFile(false)));

        GB.ProgramOptions back = GB.TheProgramOption;
        Assert.False(back.IsFirstTime);
        Assert.Equal(TestPaths.Dictionaries, back.DictFileFolder_);
        Assert.Equal(new[] { "dict_enit" }, back.BuyedDicts);
        Assert.Equal(Color.Red.ToArgb(), back.ProgramColors.U.ToArgb());
        Assert.Equal(14f, back.Fonts.Size);
        Assert.Equal(new DateTime(2031, 1, 2), back.UntilValidDateOfSoftware);

        // The options dialog keeps the request stored in the file.
        GB.TheProgramOption_Maintein_Request = true;
        try
        {
            // Request is cleared on the copy before saving; with the flag set, the request already
            // stored survives.
            back.Request = null;
            GB.TheProgramOption = back;
            Assert.NotNull(GB.TheProgramOption.Request);
        }
        finally { GB.TheProgramOption_Maintein_Request = false; }

        // An unreadable file gives the defaults.
        File.WriteAllText(GB.ApplicationOptionsFile(false), "not options");
        Assert.True(GB.TheProgramOption.IsFirstTime);
        File.Delete(GB.ApplicationOptionsFile(false));
    }

    [Fact]
    public void DictionaryNames_NeedBothFiles()
    {
        string dir = NewTempDir();
        // Only dict_enit has both a .dv and an .idx file; dict_fres and dict_dede each have just
        // one, so they are left out.
        File.WriteAllText(Path.Combine(dir, "dict_enit.dv"), "");
        File.WriteAllText(Path.Combine(dir, "dict_enit.idx"), "");
        File.WriteAllText(Path.Combine(dir, "dict_fres.dv"), "");
        File.WriteAllText(Path.Combine(dir, "dict_dede.idx"), "");
        Assert.Equal(new[] { "dict_enit" }, GB.GiveMeDictionaryIntersectedByDatAndIndex(dir));
        // With the sample folder first and the temporary folder second, the result is the four
        // sample names, with dict_enit listed once.
        Assert.Equal(new[] { "dict_enen", "dict_enit", "dict_iten", "dict_itit" },
            GB.GiveMeDictionaryIntersectedByDatAndIndex(TestPaths.Dictionaries, dir, false));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void GetVocabolaries_BoughtAndNotDeactivated()
    {
        GB.ProgramOptions po = SampleOptions();
        // The second argument decides: dict_iten, set to false, is left out below, and dict_itit,
        // set to true, is kept.
        po.DeactivatedDictionary = new[] {
            new GB.DictionaryDisabled("dict_iten", false, GB.eTypeOfDisabledDict.ByUser),
            new GB.DictionaryDisabled("dict_itit", true, GB.eTypeOfDisabledDict.ByUser) };
        GB.TheProgramOption = po;
        CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
        // The Italian UI culture makes the display names Italian; the culture is restored in
        // finally.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
        try
        {
            // Of the three names given, dict_iten is dropped, and the rest come back in name order
            // rather than in the order given.
            cListBoxItemArray[] v = new cVocabolary(string.Empty).GetVocabolaries(true, new[] { "dict_itit", "dict_iten", "dict_enit" });
            Assert.Equal(new[] { "dict_enit", "dict_itit" }, v.Select(i => i.Value));
            // A dictionary with the same language on both sides shows that language once, e.g.
            // "Italiano" for dict_itit.
            Assert.Equal(new[] { "Inglese - Italiano", "Italiano" }, v.Select(i => i.ToString()));

            // With null in place of the bought list, every sample dictionary that is not
            // deactivated is listed, so dict_iten is still missing.
            v = new cVocabolary(string.Empty).GetVocabolaries(true, null);
            Assert.Equal(new[] { "dict_enen", "dict_enit", "dict_itit" }, v.Select(i => i.Value));
        }
        finally
        {
            Thread.CurrentThread.CurrentUICulture = ui;
            File.Delete(GB.ApplicationOptionsFile(false));
        }
    }

    [Fact]
    public void ShowLookupForWord_OpensColouredSenses()
    {
        GB.ProgramOptions po = SampleOptions();
        GB.TheProgramOption = po;
        RichTextBoxEX box = new RichTextBoxEX();
        box.DictionaryName_ = "dict_enit";
        try
        {
            // The left vocabulary of dict_enit is the main dictionary dict_enen.
            Assert.True(box.ShowLookupForWord("(Run),", true));
            // The senses appear in the shared lookup window GB.GlobFWL, which finally closes
            // again.
            RichTextBoxEX shown = GB.GlobFWL.richTextBox1;
            Assert.True(GB.GlobFWL.Visible);
            // Blank lines are ignored; the markers are gone and each sense is on its own line.
            Assert.Equal(new[] { "run", "v. to move fast on foot", "v. to manage (a business) she runs a shop" },
                shown.Lines.Where(l => l != string.Empty));
            Assert.Equal(po.ProgramColors.Word.ToArgb(), ColourOf(shown, "run"));
            // ColourOf samples only the first character, so "v. to manage" tests the "v", which
            // takes the G colour, while "to manage" starts the D part.
            Assert.Equal(po.ProgramColors.G.ToArgb(), ColourOf(shown, "v. to manage"));
            Assert.Equal(po.ProgramColors.D.ToArgb(), ColourOf(shown, "to manage"));
            Assert.Equal(po.ProgramColors.U.ToArgb(), ColourOf(shown, "(a business)"));
            Assert.Equal(po.ProgramColors.E.ToArgb(), ColourOf(shown, "she runs"));
        }
        finally
        {
            if (GB.GlobFWL != null) GB.GlobFWL.Close();
            File.Delete(GB.ApplicationOptionsFile(false));
        }
    }

    // Appended text takes the given style, and text the user selected before keeps its own.
    [Fact]
    public void AddText_StylesOnlyTheAppendedText()
    {
        GB.ProgramOptions po = SampleOptions();
        RichTextBoxEX box = new RichTextBoxEX();
        // Reading Handle creates the native control, so selection and colour calls work on a box
        // that is never shown.
        IntPtr h = box.Handle;
        cRTF rtf = new cRTF(po);
        rtf.AddText(ref box, "old ", Color.Blue, po.Fonts, false);
        // The first three characters are selected when AddText runs, yet they keep their blue.
        box.Select(0, 3);
        rtf.AddText(ref box, "new", Color.Red, po.Fonts, false);
        Assert.Equal(Color.Blue.ToArgb(), ColourOf(box, "old"));
        Assert.Equal(Color.Red.ToArgb(), ColourOf(box, "new"));
    }

    // A click on the autotooltip keyword puts the value that follows it into the delay box.
    [Fact]
    public void AutoToolTipKeyword_ClickWritesTheValueAfterIt()
    {
        GB.TheProgramOption = SampleOptions();
        using (Form f = new Form())
        {
            TextBox delay = new TextBox { Name = "txtAutoToolTipDelay" };
            RichTextBoxEX box = new RichTextBoxEX { Text = "autotooltip 500 ms" };
            f.Controls.Add(delay);
            f.Controls.Add(box);
            f.Show();
            box.Select(0, "autotooltip".Length);
            // OnMouseUp is protected, so it is invoked through reflection, with the keyword
            // already selected as a click ending on it would leave it.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            // Only the number after the keyword is written, not the unit.
            Assert.Equal("500", delay.Text);
        }
    }

    static int ColourOf(RichTextBoxEX box, string text)
    {
        // Selects one character at the first occurrence of text. IndexOf gives -1 when text is
        // absent, and Select throws for a negative start.
        box.Select(box.Text.IndexOf(text), 1);
        return box.SelectionColor.ToArgb();
    }

    [Fact]
    public void UsePeriod_ExpiredUntilAValidDate()
    {
        GB.ProgramOptions po = SampleOptions();
        // A date of today still counts as not expired.
        po.UntilValidDateOfSoftware = DateTime.Today;
        GB.TheProgramOption = po;
        Assert.False(GB.isSomeUsePeriodExpired());

        // Never set, or past: the user is told, naming the renewal site.
        string told = null;
        var timer = new System.Windows.Forms.Timer { Interval = 300 };
        // Closes each visible form, expected to be the message box shown while
        // isSomeUsePeriodExpired runs, and keeps its text.
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
            {
                // Mono's message box draws its text itself and keeps it in this field.
                told = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                f.Close();
            }
        };
        timer.Start();
        try
        {
            po.UntilValidDateOfSoftware = DateTime.Today.AddDays(-1);
            GB.TheProgramOption = po;
            Assert.True(GB.isSomeUsePeriodExpired());
            Assert.Contains(GlobalInterfaceLinker.csGlobalInterfaceLinker.ClueWebSiteExpiredURL, told);
            // With no options file the date was never set, which also counts as expired and shows
            // a message.
            File.Delete(GB.ApplicationOptionsFile(false));
            told = null;
            Assert.True(GB.isSomeUsePeriodExpired());
            Assert.NotNull(told);
        }
        finally { timer.Stop(); }
    }
}
