/*
 * Tests the clipboard program, reached through the clip alias, by driving its StartupForm and
 * MainForm directly. The constructor deletes the saved options file, points the dictionary folder
 * at the samples, fixes the UI culture and clears AppState, and Dispose puts back the captured
 * options and culture, because every test shares these static values. Shown, Start and
 * ClipboardChanged are chained so that a test has its dictionaries listed, then loaded, then
 * looked up. The first test instead runs the program's entry point and lets a timer close the
 * forms it opens.
 */
extern alias clip;

using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Clue;
using Xunit;

// ClueClipboard behind its licence check: the options point at the sample dictionaries, and the
// clipboard notice that Windows would send is passed to the form's WndProc.
public class ClipboardTests : IDisposable
{
    const int WM_DRAWCLIPBOARD = 0x0308;
    /// <summary>
    /// Field initializers run before the constructor body, so this holds the options as they were
    /// before this test changed them.
    /// </summary>
    readonly GB.ProgramOptions saved = GB.TheProgramOption;
    readonly CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

    public ClipboardTests()
    {
        // Default options (no bought or deactivated dictionaries left by other tests), on the samples.
        File.Delete(GB.ApplicationOptionsFile(false));
        GB.ProgramOptions po = GB.TheProgramOption;
        po.DictFileFolder = TestPaths.Dictionaries;
        GB.TheProgramOption = po;
        // Keeps the texts the assertions compare the same whatever the language of the machine
        // running the tests.
        Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        // Drops any window or load result an earlier test left in the shared state.
        clip::AppState.MainWindow = null;
        clip::AppState.LoadResult = new cSearchDictionary.sLoadDictionaryResult();
    }

    public void Dispose()
    {
        if (clip::AppState.MainWindow != null) clip::AppState.MainWindow.Dispose();
        clip::AppState.MainWindow = null;
        GB.TheProgramOption = saved;
        Thread.CurrentThread.CurrentUICulture = culture;
    }

    /// <summary>
    /// Searches all nested controls; when nothing has that name, indexing the empty result throws
    /// and the test fails.
    /// </summary>
    static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Runs the message loop every 20 ms until done is true, giving up after 10 seconds so that a
    /// condition that never holds fails the assertions instead of hanging the run.
    /// </summary>
    static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// The dictionary list is filled only while messages are processed, so this waits until it
    /// holds at least one item.
    /// </summary>
    static clip::StartupForm Shown()
    {
        clip::StartupForm form = new clip::StartupForm();
        form.Show();
        ComboBoxEx box = Find<ComboBoxEx>(form, "comboBoxDictionary");
        Pump(() => box.Items.Count > 0);
        return form;
    }

    static clip::StartupForm Started(string dictionary)
    {
        return Start(Shown(), dictionary);
    }

    /// <summary>
    /// The last item whose Value equals dictionary is selected; when none matches, the selection is
    /// left as it is and Start is still clicked.
    /// </summary>
    static clip::StartupForm Start(clip::StartupForm form, string dictionary)
    {
        ComboBoxEx box = Find<ComboBoxEx>(form, "comboBoxDictionary");
        foreach (cListBoxItemArray item in box.Items)
        {
            if (item.Value == dictionary) box.SelectedItem = item;
        }
        Find<Button>(form, "buttonStart").PerformClick();
        return form;
    }

    /// <summary>
    /// WndProc is protected, so it is reached by reflection; invoking the virtual Form method runs
    /// the form's override.
    /// </summary>
    static void ClipboardChanged(Form form, string text)
    {
        Clipboard.SetText(text);
        Message m = Message.Create(form.Handle, WM_DRAWCLIPBOARD, IntPtr.Zero, IntPtr.Zero);
        typeof(Form).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { m });
    }

    /// <summary>
    /// Selects the first occurrence of part and reads the colour of that selection.
    /// </summary>
    static Color ColourOf(RichTextBox rtb, string part)
    {
        rtb.Select(rtb.Text.IndexOf(part), part.Length);
        return rtb.SelectionColor;
    }

    [Fact]
    public void StartedNormally_EndsAtTheLicenceCheck_WithItsMessage()
    {
        string message = null;
        bool startupShown = false;
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
        {
            // The refused licence shows a modal box; the timer reads and closes it (and any
            // StartupForm, so that a wrong start cannot hang the run).
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is clip::StartupForm) startupShown = true;
                    // The message box is recognised by its type name, and its text is read from
                    // its private field.
                    if (f.GetType().Name == "MessageBoxForm")
                        message = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    if (f is clip::StartupForm || f.GetType().Name == "MessageBoxForm")
                    {
                        f.Close();
                        // One form is closed per tick, and the loop stops once Close has changed
                        // OpenForms.
                        break;
                    }
                }
            };
            timer.Start();
            // Invoke passes no arguments, so this works only with an entry point that takes no
            // parameters.
            typeof(clip::StartupForm).Assembly.EntryPoint.Invoke(null, null);
        }

        // Proves that the refused licence ends the start before any StartupForm is shown.
        Assert.False(startupShown);
        Assert.Equal("No valid licence: the licence server did not grant one.", message);
    }

    [Fact]
    public void StartupForm_ListsTheSampleDictionaries_AndStartLoadsTheChosenOne()
    {
        using (clip::StartupForm form = Shown())
        {
            ComboBoxEx box = Find<ComboBoxEx>(form, "comboBoxDictionary");
            string[] names = new string[box.Items.Count];
            for (int i = 0; i < names.Length; i++) names[i] = ((cListBoxItemArray)box.Items[i]).Value;
            // Sorting makes the check independent of the order in which the dictionaries are
            // listed.
            Array.Sort(names);
            Assert.Equal(new[] { "dict_enen", "dict_enit", "dict_iten", "dict_itit" }, names);
            Assert.True(form.Visible);

            Start(form, "dict_iten");

            Assert.True(clip::AppState.LoadResult.AllRight);
            Assert.Equal("dict_iten", clip::AppState.LoadResult.Dictionary.DictionaryName);
            Assert.False(form.Visible);
        }
    }

    [Fact]
    public void ClipboardNotice_ShowsMainForm_WithTheColouredSenses_OnceForTheSameText()
    {
        using (clip::StartupForm form = Started("dict_enit"))
        {
            // The spaces around the word are dropped before the search, so SearchBox holds
            // "apple".
            ClipboardChanged(form, " apple ");
            clip::MainForm main = clip::AppState.MainWindow;
            Assert.NotNull(main);
            Assert.True(main.Visible);
            Assert.Equal("apple", main.SearchBox.Text);
            RichTextBoxEX rtb = Find<RichTextBoxEX>(main, "richTextBox");
            // Carriage returns are removed so that the comparison does not depend on the line
            // endings of the text box.
            Assert.Equal("apple\nn. mela\nn. melo (the tree)\n", rtb.Text.Replace("\r", string.Empty));
            GB.TextColors colours = GB.TheProgramOption.ProgramColors;
            // Each part of an entry takes its own option colour: G for "n.", D for a meaning, U
            // for the note in brackets.
            Assert.Equal(colours.G.ToArgb(), ColourOf(rtb, "n.").ToArgb());
            Assert.Equal(colours.D.ToArgb(), ColourOf(rtb, "mela").ToArgb());
            Assert.Equal(colours.U.ToArgb(), ColourOf(rtb, "(the tree)").ToArgb());
            Assert.Equal("English - Italian - Ver. 3 - Utf-8", Find<Label>(main, "labelInfo").Text);

            main.Hide();
            // Once trimmed, "apple" is the same text as before, so the hidden window stays hidden
            // and no new one is made.
            ClipboardChanged(form, "apple");
            Assert.Same(main, clip::AppState.MainWindow);
            Assert.False(main.Visible);
        }
    }

    [Fact]
    public void WordNotInTheDictionary_ShowsTheNotFoundText()
    {
        using (clip::StartupForm form = Started("dict_enit"))
        {
            ClipboardChanged(form, "zebra");
            RichTextBoxEX rtb = Find<RichTextBoxEX>(clip::AppState.MainWindow, "richTextBox");
            Assert.Equal("Not_found : zebra", rtb.Text);
        }
    }

    [Fact]
    public void BeforeStart_NoticeOpensNothing_AndClosingTheLookupOnlyHidesIt()
    {
        using (clip::StartupForm form = Shown())
        {
            // Before a dictionary is started, a notice opens no window.
            ClipboardChanged(form, "dog");
            Assert.Null(clip::AppState.MainWindow);

            Start(form, "dict_enit");
            ClipboardChanged(form, "dog");
            clip::MainForm main = clip::AppState.MainWindow;
            // Close only hides the window, so AppState keeps the same form for the next notice.
            Find<Button>(main, "buttonClose").PerformClick();
            Assert.False(main.Visible);
            Assert.False(main.IsDisposed);

            // A new text shows the same window again; a word typed in SearchBox is looked up there.
            ClipboardChanged(form, "cat");
            Assert.Same(main, clip::AppState.MainWindow);
            Assert.True(main.Visible);
            main.SearchBox.Text = "water";
            Find<Button>(main, "buttonSearch").PerformClick();
            Assert.Contains("acqua", Find<RichTextBoxEX>(main, "richTextBox").Text);
        }
    }

    [Fact]
    public void TopMostOption_IsSavedWhenChanged()
    {
        using (clip::StartupForm form = Shown())
        {
            // Setting Checked in code is enough, with no click, for the option to be saved and
            // applied to the form.
            Find<CheckBox>(form, "checkBoxOption").Checked = true;
            Assert.True(GB.TheProgramOption.TopMost);
            Assert.True(form.TopMost);
        }
    }
}
