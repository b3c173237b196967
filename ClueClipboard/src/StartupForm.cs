/*
 * Start window that lists the available dictionaries, loads the one the user picks into
 * AppState.LoadResult, then hides. As a ClipboardWatcherForm it stays in the clipboard chain while
 * hidden. Each new clipboard text is then looked up and shown in a single MainForm. The top-most
 * choice is saved in the global options and copied to MainForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class StartupForm : ClipboardWatcherForm
{
    private Clue.cVocabolary vocabolary;
    private bool isInitialized;
    private bool isBusy;
    private System.ComponentModel.IContainer components;
    private GroupBox groupBoxDictionary;
    private Clue.ComboBoxEx comboBoxDictionary;
    private Panel panelMain;
    private Button buttonStart;
    private Timer timerStartup;
    private GroupBox groupBoxOptions;
    private CheckBox checkBoxOption;
    private PictureBox pictureBoxLogo;
    private Clue.GB.ProgramOptions ProgOption = Clue.GB.TheProgramOption;
    private string lastText = string.Empty;

    public StartupForm()
    {
        InitializeComponent();
        // Makes the inherited WndProc pass clipboard changes to OnClipboardChanged.
        this.SetClipboardHandler(new ClipboardMessageHandler(OnClipboardChanged));
        // Centres the form on the primary work area; for example, a 1920-wide area and a 400-wide
        // form give x = 760.
        this.Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2,
            (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);
        this.TopMost = Clue.GB.TheProgramOption.TopMost;
        // If this changes the box, CheckedChanged runs and writes the same value back to the
        // options.
        this.checkBoxOption.Checked = this.TopMost;
    }

    /// <summary>
    /// Fills the dictionary list once, after the window has been shown.
    /// </summary>
    private void timerStartup_Tick(object sender, EventArgs e)
    {
        // The flag and Stop together make the list fill only once, on the first tick after the
        // window is shown.
        if (!isInitialized)
        {
            isInitialized = true;
            timerStartup.Stop();
            vocabolary = new Clue.cVocabolary(Application.ExecutablePath);
            // A null or empty list leaves the combo empty, so SelectedItem stays null and Start
            // does nothing.
            Clue.cListBoxItemArray[] dictionaries = vocabolary.GetVocabolaries(false, ProgOption.BuyedDicts);
            if (dictionaries != null && dictionaries.Length > 0)
            {
                comboBoxDictionary.Items.AddRange(dictionaries);
                comboBoxDictionary.SelectedIndex = 0;
            }
        }
    }

    /// <summary>
    /// Loads the chosen dictionary, then hides the window and keeps watching the clipboard.
    /// </summary>
    private void buttonStart_Click(object sender, EventArgs e)
    {
        Clue.cListBoxItemArray item = comboBoxDictionary.SelectedItem as Clue.cListBoxItemArray;
        // isBusy keeps a second load from starting while one is running.
        if (item != null && !isBusy)
        {
            isBusy = true;
            // LoadResult is replaced even when the load fails, so a failed load also stops
            // clipboard lookups.
            AppState.LoadResult = new Clue.cSearchDictionary().LoadDict(0, item.Value, ProgOption.DictFileFolder, string.Empty);
            isBusy = false;
            if (AppState.LoadResult.AllRight)
            {
                // Hidden, not closed, so the window stays in the clipboard chain.
                this.Hide();
            }
            else
            {
                Translator.csMessageBoxx.Show(AppState.LoadResult.Error, "Clue Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    private void checkBoxOption_CheckedChanged(object sender, EventArgs e)
    {
        // Re-reads the global options first so other settings are not overwritten by a stale copy.
        ProgOption = Clue.GB.TheProgramOption;
        ProgOption.TopMost = checkBoxOption.Checked;
        Clue.GB.TheProgramOption = ProgOption;
        this.TopMost = ProgOption.TopMost;
    }

    /// <summary>
    /// New text on the clipboard is looked up in the loaded dictionary and shown in the main
    /// window; the same text again opens nothing.
    /// </summary>
    private void OnClipboardChanged(Message m)
    {
        // Nothing happens until a load has succeeded and the clipboard holds text.
        if (AppState.LoadResult.AllRight && Clipboard.ContainsText())
        {
            string text = Clipboard.GetText().Trim();
            // Compares with the last text only. Copying "house" twice searches once, but "house",
            // "car", "house" searches three times.
            if (text != string.Empty && text != lastText)
            {
                lastText = text;
                // Creates the main window on first use; later calls reuse it because closing only
                // hides it.
                if (AppState.MainWindow == null)
                {
                    AppState.MainWindow = new MainForm(this);
                }
                AppState.MainWindow.TopMost = this.TopMost;
                AppState.MainWindow.Show();
                AppState.MainWindow.Activate();
                // The text must be set before Search, which reads SearchBox.
                AppState.MainWindow.SearchBox.Text = text;
                AppState.MainWindow.Search();
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
