/*
 * Tests the options dialog fOptions by reading its private controls through reflection and
 * invoking its private click handlers directly. Open removes the options file, optionally edits
 * the global GB.TheProgramOption, builds the dialog and pumps messages until lbFonts becomes
 * enabled. The tests cover which options the dialog shows, whether OK writes the file and the
 * global options, the font example, the language culture, which tab pages appear depending on
 * marker files, and the values after a reset.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Clue;
using ClueOptions;
using Xunit;

public class OptionsDialogTests
{
    static T F<T>(object o, string name)
    {
        // The designer's controls are private instance fields, so only these flags find them.
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void Call(object o, string name)
    {
        // The handlers take (sender, EventArgs); a null sender is enough because they are only
        // invoked here, never raised by a control.
        o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
    }

    static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(30);
        // DoEvents runs pending timer ticks on this thread, and the 20 ms sleep avoids
        // busy-waiting; the loop gives up after 30 seconds.
        while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
        // Re-checking after the loop turns a timeout into a failed assertion instead of a silent
        // return.
        Assert.True(done());
    }

    // Opens the dialog on the options given (none: the defaults) and waits for the timer to bring in the fonts.
    delegate void Change(ref GB.ProgramOptions o);

    static fOptions Open(Change change = null)
    {
        // Removing the options file keeps a file left by an earlier test from reaching the dialog;
        // OkSavesTheChangesIntoTheOptionsFile relies on this to see the file written anew.
        File.Delete(GB.ApplicationOptionsFile(false));
        // The options are read into a local, changed through the ref delegate and written back as
        // a whole.
        if (change != null) { GB.ProgramOptions o = GB.TheProgramOption; change(ref o); GB.TheProgramOption = o; }
        fOptions f = new fOptions();
        Pump(() => F<ListBox>(f, "lbFonts").Enabled);
        return f;
    }

    static FontFamily[] Families()
    {
        // Only families with a Regular style are kept, which matches the dialog's list entry for
        // entry and in the same order.
        return new InstalledFontCollection().Families.Where(x => x.IsStyleAvailable(FontStyle.Regular)).ToArray();
    }

    static string[] Pages(fOptions f)
    {
        // Page Names are returned in tab order, so the expected arrays also check the order.
        return F<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();
    }

    [Fact]
    public void OpensWithTheSavedOptionsShown()
    {
        FontFamily fam = Families().Last();
        using (fOptions f = Open((ref GB.ProgramOptions o) =>
        {
            o.ColumnWordWidth = 250; o.QuickCopy = true; o.TopMost = true; o.HideIfClient = true;
            o.WindowsServiceServerIP = "127.0.0.1"; o.AlwaysUseThisNetworkServer = true;
            // Only D and Row are changed; cL, left alone, is expected to show DarkRed.
            o.ProgramColors.D = Color.FromArgb(10, 20, 30); o.ProgramColors.Row = Color.FromArgb(40, 50, 60);
            o.Fonts = new Font(fam, 14f);
        }))
        {
            Assert.Equal(250m, F<NumericUpDown>(f, "eColumnWidth").Value);
            Assert.True(F<CheckBox>(f, "cbQuickCopy").Checked);
            Assert.True(F<CheckBox>(f, "cbAlwaysOnTop").Checked);
            Assert.True(f.TopMost);
            Assert.True(F<CheckBox>(f, "cbHideIfClient").Checked);
            Assert.True(F<CheckBox>(f, "cbAlwaysUseThisServer").Checked);
            Assert.Equal("127.0.0.1", F<TextBox>(f, "eServer").Text);
            // The port box shows the shared static port, which is not part of the options.
            Assert.Equal(Translator.csOtherStuff.NetworkServerPort, (int)F<NumericUpDown>(f, "ePort").Value);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), F<ColorPickerControl>(f, "cD").SelectedColor.ToArgb());
            Assert.Equal(Color.FromArgb(40, 50, 60).ToArgb(), F<ColorPickerControl>(f, "cRows").SelectedColor.ToArgb());
            Assert.Equal(Color.DarkRed.ToArgb(), F<ColorPickerControl>(f, "cL").SelectedColor.ToArgb());
            Assert.Equal(fam.Name, ((Info)F<ListBox>(f, "lbFonts").SelectedItem)._item);
            // The size list holds strings, so the expected size is given as "14".
            Assert.Equal("14", F<ListBox>(f, "lbFontSizes").SelectedItem);
            Assert.Equal(fam.Name, F<Label>(f, "lFontExample").Font.Name);
        }
    }

    [Fact]
    public void OkSavesTheChangesIntoTheOptionsFile()
    {
        FontFamily fam = Families().First();
        using (fOptions f = Open())
        {
            F<ColorPickerControl>(f, "cE").SelectedColor = Color.FromArgb(1, 2, 3);
            F<NumericUpDown>(f, "eColumnWidth").Value = 180;
            ListBox fonts = F<ListBox>(f, "lbFonts");
            // Entries are matched on Info._item, the family name, because the list holds Info
            // objects rather than strings.
            fonts.SelectedIndex = Array.FindIndex(fonts.Items.Cast<Info>().ToArray(), i => i._item == fam.Name);
            F<ListBox>(f, "lbFontSizes").SelectedItem = "12";
            Call(f, "bOk_Click");
            // OK hides the dialog and saves, so its effects are checked after it is disposed.
            Assert.False(f.Visible);
        }
        Assert.True(File.Exists(GB.ApplicationOptionsFile(false)));
        GB.ProgramOptions o = GB.TheProgramOption;
        Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), o.ProgramColors.E.ToArgb());
        // G is not touched in the dialog, so it keeps DarkGreen through the save.
        Assert.Equal(Color.DarkGreen.ToArgb(), o.ProgramColors.G.ToArgb());
        Assert.Equal(180, o.ColumnWordWidth);
        Assert.Equal(fam.Name, o.Fonts.Name);
        Assert.Equal(12f, o.Fonts.Size);
    }

    [Fact]
    public void FontListFillsAndTheChoiceShowsInTheExample()
    {
        FontFamily[] fams = Families();
        using (fOptions f = Open())
        {
            ListBox fonts = F<ListBox>(f, "lbFonts");
            // Info.ToString yields the family name, so the whole list must equal the families in
            // order.
            Assert.Equal(fams.Select(x => x.Name), fonts.Items.Cast<Info>().Select(i => i.ToString()));
            Assert.True(F<ListBox>(f, "lbFontStyles").Enabled && F<ListBox>(f, "lbFontSizes").Enabled);

            fonts.SelectedIndex = fams.Length - 1;
            F<ListBox>(f, "lbFontStyles").SelectedItem = "Italic";
            F<ListBox>(f, "lbFontSizes").SelectedItem = "20";
            Label l = F<Label>(f, "lFontExample");
            Assert.Equal(fams.Last().Name, l.Font.Name);
            Assert.Equal(20f, l.Font.Size);
            Assert.Equal(FontStyle.Italic, l.Font.Style);
            // The example label's text begins with the chosen family's name on its own line.
            Assert.StartsWith(fams.Last().Name + Environment.NewLine, l.Text);
        }
    }

    [Fact]
    public void ChoosingAnotherLanguageSetsTheCulture()
    {
        Translator.cCultureManager m = new Translator.cCultureManager();
        // The culture is global state, so it is put back in finally.
        string before = m.Culture;
        try
        {
            m.Culture = "en-US";
            using (fOptions f = Open())
            {
                ComboBox cb = F<ComboBox>(f, "cbLanguage");
                Assert.Equal("en-US", ((Translator.cDDItem)cb.SelectedItem).Value);
                // A cDDItem's Value holds the culture name used to find the Italian entry.
                cb.SelectedIndex = cb.Items.Cast<Translator.cDDItem>().ToList().FindIndex(i => i.Value == "it-IT");
                Call(f, "bOk_Click");
            }
            Assert.Equal("it-IT", m.Culture);
        }
        finally { m.Culture = before; }
    }

    [Fact]
    public void ServerTabOnlyWithAClientMarkerAndProxyTabNever()
    {
        // Marker files are looked for next to the running executable.
        string dir = Path.GetDirectoryName(Application.ExecutablePath);
        using (fOptions f = Open())
            Assert.Equal(new[] { "tpGeneral", "tpFonts", "tpColours" }, Pages(f));
        foreach (string marker in new[] { "Client.obj", "ClientMSI.obj" })
        {
            string p = Path.Combine(dir, marker);
            // Only the file's presence counts, so an empty file is enough; each marker on its own
            // adds tpServer.
            File.WriteAllText(p, "");
            try
            {
                using (fOptions f = Open())
                    Assert.Equal(new[] { "tpGeneral", "tpFonts", "tpColours", "tpServer" }, Pages(f));
            }
            finally { File.Delete(p); }
        }
    }

    // bReset_Click resets and saves the options, then kills every Clue and ClueOptions process and starts Clue;
    // bLicence_Click runs LicenceSoftware, which restarts Clue. Only the part before the kill is run here: the
    // reset options, saved, are what the dialog shows next. The kill and restart are left untested.
    [Fact]
    public void ResetRestoresTheDefaults()
    {
        File.Delete(GB.ApplicationOptionsFile(false));
        GB.ProgramOptions r = GB.TheProgramOption;
        // Non-default values are saved first, so the reset has something to undo.
        r.ColumnWordWidth = 250; r.ProgramColors.U = Color.FromArgb(7, 8, 9); r.Fonts = new Font(Families().Last(), 20f);
        GB.TheProgramOption = r;
        r = GB.TheProgramOption;
        // The reset works on a copy read back from the global, which is then stored again before
        // the dialog reads it.
        r.ResetToDefaultUserConfig();
        GB.TheProgramOption = r;
        // The dialog is built directly because Open would delete the options file first.
        using (fOptions f = new fOptions())
        {
            Pump(() => F<ListBox>(f, "lbFonts").Enabled);
            // After the reset the dialog shows the defaults: width 100, U DarkViolet and the
            // default Clue font size.
            Assert.Equal(100m, F<NumericUpDown>(f, "eColumnWidth").Value);
            Assert.Equal(Color.DarkViolet.ToArgb(), F<ColorPickerControl>(f, "cU").SelectedColor.ToArgb());
            Assert.Equal(Translator.csOtherStuff.DefaultClueFont.Size, F<Label>(f, "lFontExample").Font.Size);
        }
    }
}
