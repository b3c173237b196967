/*
 * Runs end-to-end checks of the desktop dictionary program in two ways. One way launches its
 * executable under mono in a throwaway home directory and watches which top-level X11 windows
 * appear. The other builds its forms in the test process and drives them through private fields
 * and methods found by reflection. The X11 helpers take a snapshot of window ids before a launch,
 * so NewWindows can tell which windows the child process opened. In-process tests start from
 * OpenMain, which deletes the saved options file and stores fresh ones before the form is built,
 * so each of them begins on the sample dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Clue;
using ClueUpdater;
using Translator;
using Xunit;

/// <summary>
/// xUnit builds one instance per test and calls Dispose after each one, so the static message-box
/// owner that OpenMain sets does not outlive the test that set it.
/// </summary>
public class ClueProgramTests : IDisposable
{
    /// <summary>
    /// CodeBase is a file URI, so it goes through Uri.LocalPath to become a plain path. The
    /// executable and the files the configuration switches write are looked for in this folder.
    /// </summary>
    static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath);
    /// <summary>
    /// Headwords of the sample dict_enit in sorted order. The paging test indexes into it to
    /// predict the rows: typing "bo" starts the rows at index 2, "book".
    /// </summary>
    static readonly string[] EnIt = { "apple", "bank", "book", "cat", "cold", "dog", "green", "house", "light", "run", "water", "window" };

    public void Dispose()
    {
        csMessageBoxx.FormClue = null;
    }

    /// <summary>
    /// Xlib entry points used by Windows(). XFree releases the memory Xlib allocates for the child
    /// list and for each fetched name.
    /// </summary>
    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
    [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
    [DllImport("libX11.so.6")] static extern int XFetchName(IntPtr display, IntPtr w, out IntPtr name);
    [DllImport("libX11.so.6")] static extern int XFree(IntPtr data);
    [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

    // The top-level windows on the display by id, the other process's windows included.
    static Dictionary<IntPtr, string> Windows()
    {
        Dictionary<IntPtr, string> windows = new Dictionary<IntPtr, string>();
        // A null display name opens the display named by the DISPLAY environment variable, which
        // the child process also inherits because Start overrides only other variables.
        IntPtr d = XOpenDisplay(IntPtr.Zero), root, parent, children, name;
        int count;
        // XQueryTree lists only the root's direct children, so nested windows are not seen;
        // children points to an array of count window ids.
        XQueryTree(d, XDefaultRootWindow(d), out root, out parent, out children, out count);
        for (int i = 0; i < count; i++)
        {
            // Each element is one window id of pointer width, so element i starts i * IntPtr.Size
            // bytes into the array.
            IntPtr w = Marshal.ReadIntPtr(children, i * IntPtr.Size);
            // Windows with no name are skipped; XFetchName returns zero when no name is set.
            if (XFetchName(d, w, out name) != 0 && name != IntPtr.Zero)
            {
                windows[w] = Marshal.PtrToStringAnsi(name);
                XFree(name);
            }
        }
        // Freed only after the loop, because by then every id has been copied out of the array.
        XFree(children);
        XCloseDisplay(d);
        return windows;
    }

    // The titles of the windows opened since before.
    static string[] NewWindows(Dictionary<IntPtr, string> before)
    {
        // Windows are compared by id rather than by title, so a window whose title matches one
        // already open still counts as new.
        return Windows().Where(w => !before.ContainsKey(w.Key)).Select(w => w.Value).ToArray();
    }

    /// <summary>
    /// Polls done until it holds or the time runs out. It pumps the message loop between polls, so
    /// in-process forms and WinForms timers keep running on the test thread. The last call decides
    /// the result, so a condition met right at the deadline still counts.
    /// </summary>
    static bool Wait(Func<bool> done, int seconds = 60)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(50); }
        return done();
    }

    // Runs Clue.exe with the switches in a private home; the caller ends it.
    static Process Start(string home, string switches)
    {
        // The executable path is quoted so that a folder with spaces stays one argument to mono.
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "Clue.exe") + "\" " + switches);
        info.UseShellExecute = false;
        // HOME and XDG_CONFIG_HOME point at the private home, so the options and proxy files land
        // under home/.config, where the switch tests read them back.
        info.EnvironmentVariables["HOME"] = home;
        info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
        // Lets Mono resolve Windows-style paths, with backslashes and differing letter case, on
        // this file system.
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        return Process.Start(info);
    }

    static string NewHome()
    {
        // A new GUID per call keeps each launch's home separate, so files left by one test are not
        // read by another.
        string home = Path.Combine(Path.GetTempPath(), "cluehome" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(home);
        return home;
    }

    /// <summary>
    /// Reads a private instance field by name. GetField returns null for a misspelt name, and the
    /// following GetValue then throws NullReferenceException. Private fields declared on a base
    /// class are not found, because reflection returns those only for the exact type.
    /// </summary>
    static T F<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static object Call(object o, string name, params object[] args)
    {
        // Invokes a private instance method; args must match its parameters, and an exception the
        // method throws comes back wrapped in TargetInvocationException.
        return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }

    // The main window behind the gate, on the sample dictionaries, with room for a few rows, in the
    // corner away from the pointer, which would otherwise take the hint over.
    static MainForm OpenMain(string dictionary)
    {
        // Deleting the options file first makes GB.TheProgramOption start from defaults, so
        // settings stored by an earlier test do not carry over.
        File.Delete(GB.ApplicationOptionsFile(false));
        GB.ProgramOptions o = GB.TheProgramOption;
        o.DictFileFolder = TestPaths.Dictionaries;
        o.CurrentVocabularyName = dictionary;
        // Assigning the options back stores them before the form is built and loaded.
        GB.TheProgramOption = o;
        MainForm f = new MainForm();
        csMessageBoxx.FormClue = f;
        f.ClientSize = new Size(600, 150);
        f.StartPosition = FormStartPosition.Manual;
        f.Location = Point.Empty;
        f.Show();
        f.Clue2_Load();
        return f;
    }

    static string[] Words(MainForm f)
    {
        // Each row is the headword, a tab and its coded senses, as in "book\t{G}n. {D}libro", so
        // the part before the first tab is the word.
        return f.Suggestions.Select(s => s.Split('\t')[0]).ToArray();
    }

    static string Selected(MainForm f)
    {
        return F<string>(f, "selectedWord");
    }

    static void Type(MainForm f, string text)
    {
        // Waiting until the private lastSearch equals the text, with Wait pumping the message
        // loop, means the rows read afterwards belong to this text and not to a previous one.
        f.SearchBox.Text = text;
        Assert.True(Wait(() => F<string>(f, "lastSearch") == text, 5));
    }

    static void Menu(MainForm f, string text)
    {
        // Searches the second level of every top menu for an item whose text, mnemonic ampersand
        // included, matches, e.g. "&Back". First throws if none does, and Cast throws if a
        // top-level item is not a ToolStripMenuItem.
        f.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).First(m => m.Text == text).PerformClick();
    }

    [Fact]
    public void NormalStart_RunsTheLicensingFlow_IsRefused_AndOpensNoMainWindow()
    {
        string home = NewHome();
        // The activation code file sits next to the executable, not in the home, so every launch
        // shares it; it is deleted before the run and after the second launch.
        string code = Path.Combine(Bin, "ActivationCode.cer");
        File.Delete(code);
        // One snapshot serves both launches. Each process is killed and waited for before the next
        // starts, so its windows are gone by the next check.
        Dictionary<IntPtr, string> before = Windows();
        // With no code yet, the flow asks for one.
        using (Process p = Start(home, string.Empty))
        {
            // Waits up to the default minute for a window with exactly this title.
            try { Assert.True(Wait(() => NewWindows(before).Contains("C.L.U.E. - Activation code"))); }
            finally { p.Kill(); p.WaitForExit(); }
        }
        // With the code given, the licence service refuses it and says so; no main window opens.
        File.WriteAllText(code, "CODE-42");
        using (Process p = Start(home, string.Empty))
        {
            try
            {
                Assert.True(Wait(() => NewWindows(before).Contains(csConstInf.strFullProductName)));
                // Given an array, DoesNotContain looks for an element equal to "Clue", which the
                // test treats as the main window's title; it does not match substrings.
                Assert.DoesNotContain("Clue", NewWindows(before));
            }
            finally { p.Kill(); p.WaitForExit(); File.Delete(code); }
        }
    }

    [Fact]
    public void ConfigurationSwitches_WriteTheirFiles_AndOpenNoMainWindow()
    {
        string home = NewHome();
        // The activation code, the numerically named marker and the preferred-server file are
        // written beside the executable, while the proxy setting goes under the private home.
        string code = Path.Combine(Bin, "ActivationCode.cer"), marker = Path.Combine(Bin, "38972881"), server = Path.Combine(Bin, "PreferredServer.txt");
        string proxy = Path.Combine(home, ".config", "Clue", "Misc", "Proxy.config");
        Dictionary<IntPtr, string> before = Windows();
        // Each /Name=value switch sets one setting. The host given as proxy.test and the port
        // given as 8080 come in two switches and are read back joined as proxy.test:8080.
        using (Process p = Start(home, "/Proxy=proxy.test /38972839=8080 /ActivationCode=CODE-42 /CluePreferredServer=server1 /38972922=yes"))
        {
            try
            {
                // The run goes on to the licence gate, whose message is the only window it opens.
                Assert.True(Wait(() => NewWindows(before).Contains(csConstInf.strFullProductName)));
                Assert.DoesNotContain("Clue", NewWindows(before));
                // The proxy file holds a serialized cProxy, so it is read back through the same
                // deserializer rather than as text.
                Assert.Equal("proxy.test:8080", ((cProxy)cIO.FileStream_DeSerialize_And_Close(proxy)).Address);
                Assert.Equal("CODE-42", File.ReadAllText(code));
                Assert.Equal("38977032", File.ReadAllText(marker));
                Assert.Equal("server1", File.ReadAllText(server));
            }
            finally
            {
                p.Kill(); p.WaitForExit();
                // Files beside the executable outlive the process, so they are removed to keep the
                // next launch from finding them.
                foreach (string f in new[] { code, marker, server }) File.Delete(f);
            }
        }
        // Without the save switch the marker is removed.
        File.WriteAllText(marker, "x");
        using (Process p = Start(home, "/CluePreferredServer=server1"))
        {
            try { Assert.True(Wait(() => !File.Exists(marker))); }
            finally { p.Kill(); p.WaitForExit(); File.Delete(marker); File.Delete(server); }
        }
    }

    [Fact]
    public void OptionsSwitch_OpensOptionsForm_AndResetSwitch_DeletesTheOptions()
    {
        string home = NewHome();
        string options = Path.Combine(home, ".config", "Clue", "ClueOptions.dat");
        Dictionary<IntPtr, string> before = Windows();
        // Opens a window titled "Options" in place of the normal start.
        using (Process p = Start(home, "/Options"))
        {
            try
            {
                Assert.True(Wait(() => NewWindows(before).Contains("Options")));
                // Options mode skips the licensing flow: nothing was stored.
                Assert.False(File.Exists(options));
            }
            finally { p.Kill(); p.WaitForExit(); }
        }
        // Any content will do; the reset run is expected to delete the file whatever it holds.
        Directory.CreateDirectory(Path.GetDirectoryName(options));
        File.WriteAllText(options, "x");
        using (Process p = Start(home, "/38972431"))
        {
            // The reset run ends by itself, so the test waits up to a minute for the exit instead
            // of killing the process.
            Assert.True(p.WaitForExit(60000));
        }
        Assert.False(File.Exists(options));

        // OK saves the nine swatches into the options.
        File.Delete(GB.ApplicationOptionsFile(false));
        using (OptionsForm form = new OptionsForm())
        {
            form.Show();
            // The fifth swatch starts at the default D colour. Colours are compared through ToArgb
            // because Color equality also compares names.
            Assert.Equal(new GB.TextColors().D.ToArgb(), F<ColorPickerControl>(form, "colorPicker5").GetSwatchColor().ToArgb());
            F<ColorPickerControl>(form, "colorPicker1").SetSwatchColor(Color.Red);
            F<ColorPickerControl>(form, "colorPicker5").SetSwatchColor(Color.Green);
            // The using disposes the form after OK is clicked and before the options are read
            // back.
            F<Button>(form, "okButton").PerformClick();
        }
        // The read-back shows that swatch 1 feeds Word and swatch 5 feeds D.
        Assert.Equal(Color.Red.ToArgb(), GB.TheProgramOption.ProgramColors.Word.ToArgb());
        Assert.Equal(Color.Green.ToArgb(), GB.TheProgramOption.ProgramColors.D.ToArgb());
    }

    [Fact]
    public void TypedText_ListsTheWordsWithSenses_TabMovesTheSelection_AndTheHintShowsTheSenses()
    {
        using (MainForm f = OpenMain("dict_enit"))
        {
            Type(f, "bo");
            int rows = f.Suggestions.Length;
            // The row count depends on the 150-pixel client area and the font, so the test reads
            // it from the form instead of fixing it.
            Assert.InRange(rows, 2, 8);
            // "bo" is no headword: the rows start at the next word, which is selected.
            Assert.Equal("book\t{G}n. {D}libro", f.Suggestions[0]);
            // With 5 rows, for example, the expected words are EnIt[2..6]: book, cat, cold, dog,
            // green.
            Assert.Equal(EnIt.Skip(2).Take(rows), Words(f));
            Assert.Equal("book", Selected(f));
            // Hints are switched on and refreshed by hand, so the tooltip text can be read without
            // moving the pointer.
            f.ShowHints = true;
            f.UpdateHint();
            // The hint drops the {G} and {D} markers and puts each sense on its own line; an
            // example stays on the same line as its sense.
            Assert.Equal("n. libro" + Environment.NewLine + "v. prenotare to book a table: prenotare un tavolo", f.HintToolTip.GetToolTip(F<Panel>(f, "panel2")));

            // Tab moves the selection one row down, and the hint text follows the selected word.
            Call(f, "ProcessDialogKey", Keys.Tab);
            Assert.Equal("cat", Selected(f));
            Assert.Equal("n. gatto", f.HintToolTip.GetToolTip(F<Panel>(f, "panel2")));
            // The tooltip's private window tells whether the hint is on screen, which GetToolTip
            // alone does not.
            Control tip = F<Control>(f.HintToolTip, "tooltip_window");
            Assert.True(tip.Visible);
            Call(f, "ProcessDialogKey", Keys.Tab | Keys.Shift);
            Assert.Equal("book", Selected(f));
            // Down and Up in the search box move the selection the same way as Tab and Shift+Tab.
            Call(f, "SearchBox_KeyDown", f.SearchBox, new KeyEventArgs(Keys.Down));
            Assert.Equal("cat", Selected(f));
            Call(f, "SearchBox_KeyDown", f.SearchBox, new KeyEventArgs(Keys.Up));
            Assert.Equal("book", Selected(f));

            // Past the last row the next page starts with the following word, before the first the
            // previous page ends with the preceding one.
            for (int i = 0; i < rows; i++) Call(f, "ProcessDialogKey", Keys.Tab);
            Assert.Equal(EnIt[2 + rows], Selected(f));
            Assert.Equal(EnIt[2 + rows], Words(f)[0]);
            // Ctrl+Tab from house at the top of its page steps back to green, which ends the
            // previous page; those are the same rows as the first page.
            Call(f, "ProcessDialogKey", Keys.Tab | Keys.Control);
            Assert.Equal(EnIt[1 + rows], Selected(f));
            Assert.Equal(EnIt.Skip(2).Take(rows), Words(f));

            // A text past the last headword lists nothing, and the shown hint goes.
            Type(f, "zz");
            Assert.Empty(f.Suggestions);
            Assert.False(tip.Visible);
        }
    }

    [Fact]
    public void ChoosingADictionary_ReloadsTheRows_AndThePickerLoadsOrDeactivates()
    {
        using (MainForm f = OpenMain("dict_enit"))
        {
            // Typing "c" puts cat in the first row.
            Type(f, "c");
            Assert.Equal("cat", Words(f)[0]);
            cListBoxItemArray[] items = f.DictionaryBox.Items.Cast<cListBoxItemArray>().ToArray();
            // The chooser lists the four sample dictionaries by file name, in this order.
            Assert.Equal(new[] { "dict_enen", "dict_enit", "dict_iten", "dict_itit" }, items.Select(i => i.Value));
            Assert.Equal("dict_enit", ((cListBoxItemArray)f.DictionaryBox.SelectedItem).Value);

            // Loading the current dictionary again, as the start does, keeps it and opens no picker.
            int pickers = 0;
            // The timer runs on the UI thread during ValidateVocabulary. It closes and counts any
            // picker that opens, so a picker cannot hold the call up, and a count of 0 shows that
            // none appeared.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    foreach (DictionaryPickerForm p in Application.OpenForms.OfType<DictionaryPickerForm>().ToArray()) { pickers++; p.Close(); }
                };
                timer.Start();
                DictionaryLoader.ValidateVocabulary(true);
            }
            Assert.Equal(0, pickers);
            Assert.Equal("dict_enit", f.Dictionary.DictionaryName);

            // Index 2 is dict_iten. Changing SelectedIndex alone loads it, refreshes the rows and
            // stores the choice in the options.
            f.DictionaryBox.SelectedIndex = 2;
            Assert.Equal("dict_iten", f.Dictionary.DictionaryName);
            // The rows keep the typed "c", so the Italian list starts at cane.
            Assert.Equal("cane", Words(f)[0]);
            Assert.Equal("dict_iten", GB.TheProgramOption.CurrentVocabularyName);

            // Pick mode: a click loads the dictionary and closes the picker.
            DictionaryPickerForm picker = new DictionaryPickerForm("dict_iten");
            picker.Show();
            Assert.False(picker.DictionaryList.CheckBoxes);
            Assert.True(picker.DictionaryList.Items["dict_iten"].Selected);
            picker.DictionaryList.Items["dict_enen"].Selected = true;
            // The click handler is invoked directly after dict_enen is selected, in place of a
            // user click on that row.
            Call(picker, "DictionaryList_Click", null, EventArgs.Empty);
            // Either state is accepted, because the close may leave the form disposed or only
            // hidden.
            Assert.True(picker.IsDisposed || !picker.Visible);
            Assert.Equal("dict_enen", f.Dictionary.DictionaryName);
            Assert.Equal("dict_enen", ((cListBoxItemArray)f.DictionaryBox.SelectedItem).Value);
            Assert.StartsWith("cat\t", f.Suggestions[0]);

            // Checkbox mode: closing asks, and Yes saves every dictionary's state.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            using (DictionaryPickerForm boxes = new DictionaryPickerForm(string.Empty))
            {
                timer.Interval = 200;
                // Finds the program's own message box by type name and answers Yes as soon as it
                // appears, while Close is still running.
                timer.Tick += delegate
                {
                    foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToArray())
                        Call(m, "YesClick", null, EventArgs.Empty);
                };
                boxes.DictionaryList.CheckBoxes = true;
                boxes.Show();
                // Every dictionary starts out checked.
                Assert.True(boxes.DictionaryList.Items.Cast<ListViewItem>().All(i => i.Checked));
                boxes.DictionaryList.Items["dict_itit"].Checked = false;
                timer.Start();
                boxes.Close();
            }
            GB.DictionaryDisabled[] states = GB.TheProgramOption.DeactivatedDictionary;
            // One state is saved for each sample dictionary, not only for the one that changed.
            Assert.Equal(4, states.Length);
            Assert.False(states.Single(s => s.Name == "dict_itit").Active);
            Assert.True(states.Where(s => s.Name != "dict_itit").All(s => s.Active));
            // The main window's chooser no longer offers it.
            Call(f, "FillDictionaryBox");
            Assert.DoesNotContain("dict_itit", f.DictionaryBox.Items.Cast<cListBoxItemArray>().Select(i => i.Value));
        }
    }

    [Fact]
    public void BackAndForward_StepThroughTheSearchedWords()
    {
        using (MainForm f = OpenMain("dict_enit"))
        {
            // Each Type records one search, giving the history bank, dog, light, with the position
            // at light.
            Type(f, "bank");
            Type(f, "dog");
            Type(f, "light");
            Menu(f, "&Back");
            Assert.Equal("dog", f.SearchBox.Text);
            Assert.Equal("dog", Selected(f));
            Menu(f, "&Back");
            // These two Backs go from dog to bank.
            Menu(f, "&Back");
            Assert.Equal("bank", f.SearchBox.Text);
            Assert.Equal("bank", Words(f)[0]);
            Menu(f, "&Forward");
            Assert.Equal("dog", f.SearchBox.Text);
            // Stepping does not record again; a new search drops the words after the position.
            Type(f, "cat");
            // The history is now bank, dog, cat, with light dropped, so Forward from the end stays
            // on cat.
            Menu(f, "&Forward");
            Assert.Equal("cat", f.SearchBox.Text);
            Menu(f, "&Back");
            Assert.Equal("dog", f.SearchBox.Text);
            Menu(f, "&Back");
            Assert.Equal("bank", f.SearchBox.Text);
        }
    }
}
