/*
 * Main dictionary window. Text typed in SearchBox is looked up after a pause, and the following
 * words, each with its first sense, are drawn as rows in panel2 with one row selected. Search
 * fills Suggestions from the dictionary's position, MoveSelection moves selectedWord and pages
 * through the dictionary at either end, and UpdateHint shows every sense of the selected word in a
 * tooltip. Rows_Paint draws from Suggestions and selectedWord, so each change to them is followed
 * by Invalidate. DictionaryLoader sets Dictionary and calls back Search or RefreshDictionary, and
 * the menus open the other dialogs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Clue;
using ClueLicenceClasses;

public sealed partial class MainForm : Form {
    private cVocabolary vocabulary;
    /// <summary>
    /// Time of the last text change; RefreshTimer_Tick waits 300 ms after it before searching.
    /// </summary>
    private DateTime lastInputTime;
    private Timer refreshTimer;
    /// <summary>
    /// Options as read in FillDictionaryBox and after the colours dialog. Painting and tooltips
    /// take the colours and the word column width from here.
    /// </summary>
    private GB.ProgramOptions options;
    private FormWindowState lastWindowState;
    private bool isInitialized;
    private bool isMinimizing;
    private bool isRestoring;
    private bool isSearching;
    /// <summary>
    /// Set while DictionaryBox is filled or selected from code, so SelectedIndexChanged does not
    /// load a dictionary then.
    /// </summary>
    private bool isUpdating;
    private bool tabNavigation;
    private bool isHidden;
    private bool isDragging;
    private bool isBusy;
    private bool isExiting;
    private bool isLicenceChecked;
    private bool isFirstActivation;
    /// <summary>
    /// Rows shown in panel2 in display order, each as "word TAB first sense". Null until the first
    /// search.
    /// </summary>
    public string[] Suggestions;
    public bool ShowHints;
    /// <summary>
    /// Set by DictionaryLoader after a successful load. While it is null, Search and MoveSelection
    /// return early.
    /// </summary>
    public ClueDictionary Dictionary;
    private IContainer components;
    private Panel panel1;
    public TextBox SearchBox;
    private Panel panel2;
    public ToolTip HintToolTip;
    private MenuStrip mainMenu;
    private ToolStripMenuItem menuItem1;
    private ToolStripMenuItem menuItem2;
    private ToolStripMenuItem menuItem3;
    private ToolStripMenuItem menuItem4;
    private ToolStripMenuItem menuItem5;
    private ToolStripMenuItem menuItem6;
    private ToolStripMenuItem menuItem7;
    private ToolStripMenuItem menuItem8;
    private ToolStripMenuItem menuItem9;
    private ToolStripMenuItem menuItem10;
    private ToolStripMenuItem menuItem11;
    private ToolStripMenuItem menuItem12;
    private ToolStripMenuItem menuItem13;
    private ToolStripMenuItem menuItem14;
    private ToolStripMenuItem menuItem15;
    private HistoryTracker history;
    private ToolStripMenuItem menuItem16;
    private ToolStripMenuItem menuItem17;
    public ComboBoxEx DictionaryBox;
    private ToolStripMenuItem menuItem18;
    private ToolStripMenuItem menuItem19;
    private Panel panel3;
    private Panel panel4;
    private ToolStripMenuItem menuItem20;
    private Timer timer1;
    private ToolStripMenuItem menuItem21;
    private ToolStripMenuItem menuItem22;
    private Panel panel5;
    private PictureBox pictureBox1;
    private ToolStripMenuItem menuItem23;
    private ToolStripMenuItem menuItem24;
    private ToolStripSeparator separator1;
    private ToolStripSeparator separator2;
    private Size normalSize = new Size(800, 600);
    private int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
    private bool canSearch = true;
    private bool showToolTips = true;
    /// <summary>
    /// Text of the last search run by the timer or from the history. The timer searches only when
    /// SearchBox differs from it.
    /// </summary>
    private string lastSearch = string.Empty;
    private string defaultText = StringLookup.Get(38977522);
    private string lastWord = string.Empty;
    private string previousWord = string.Empty;
    /// <summary>
    /// Text passed to the last Search, which is repeated when panel2 is resized.
    /// </summary>
    private string currentWord = string.Empty;
    /// <summary>
    /// Word of the highlighted row. Rows are matched by their word part, so two rows with the same
    /// headword are both drawn highlighted.
    /// </summary>
    private string selectedWord = string.Empty;
    public string HelpUrl = StringLookup.Get(38977477);
    /// <summary>
    /// Read by AboutForm; Clue2_Load sets Title and Version.
    /// </summary>
    public string Title = string.Empty;
    public string Subtitle = string.Empty;
    public string Note = string.Empty;
    public string Version = string.Empty;
    public string Author = string.Empty;
    public string Copyright = string.Empty;
    public string Footer = string.Empty;
    public string Description = string.Empty;
    private string lastDictionaryName = string.Empty;

    public MainForm() {
        InitializeComponent();
    }

    /// <summary>
    /// Tab and Ctrl+Tab or Shift+Tab never move focus between controls. Focus stays in SearchBox
    /// and only the selection steps. Returning true marks the key as handled, so neither the
    /// default focus navigation nor SearchBox gets it.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keys) {
        // Ctrl+Tab and Shift+Tab move backward and plain Tab moves forward; other combinations
        // such as Ctrl+Shift+Tab go to the base handling.
        bool isTab = keys == Keys.Tab;
        bool isBackTab = keys == (Keys.Tab | Keys.Control) || keys == (Keys.Tab | Keys.Shift);
        if (isBackTab) {
            SearchBox.Focus();
            tabNavigation = true;
            MoveSelection(FocusDirection.Backward);
            UpdateHint();
            return true;
        }
        if (isTab) {
            SearchBox.Focus();
            tabNavigation = true;
            MoveSelection(FocusDirection.Forward);
            UpdateHint();
            return true;
        }
        return base.ProcessDialogKey(keys);
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    public enum FocusDirection {
        Forward,
        Backward
    }

    /// <summary>
    /// Reads the options, fills DictionaryBox and loads the current dictionary, with the splash
    /// screen up meanwhile.
    /// </summary>
    public void Clue2_Load() {
        using (SplashScreen splash = new SplashScreen()) {
            splash.Show();
            // DoEvents lets the splash screen paint before the loading below runs on the same
            // thread.
            Application.DoEvents();
            Title = Translator.csConstInf.strFullProductName;
            Version = Application.ProductVersion;
            ShowHints = showToolTips;
            menuItem18.Checked = ShowHints;
            FillDictionaryBox();
            if (options.Fonts != null) {
                panel2.Font = options.Fonts;
            }
            // Loads the current dictionary with fallback. On success, DictionaryLoader runs the
            // first search or a refresh.
            DictionaryLoader.ValidateVocabulary(true);
            splash.Close();
        }
    }

    /// <summary>
    /// The list is built anew each time, because cVocabolary reads the deactivated dictionaries
    /// only when it is created.
    /// </summary>
    private void FillDictionaryBox() {
        options = GB.TheProgramOption;
        vocabulary = new cVocabolary(Application.ExecutablePath);
        cListBoxItemArray[] items = vocabulary.GetVocabolaries(false, options.BuyedDicts);
        // isUpdating keeps Items.Clear and the selection below from triggering a dictionary load.
        isUpdating = true;
        DictionaryBox.Items.Clear();
        if (items != null) {
            DictionaryBox.Items.AddRange(items);
        }
        isUpdating = false;
        SelectDictionaryItem();
    }

    private void SelectDictionaryItem() {
        isUpdating = true;
        for (int i = 0; i < DictionaryBox.Items.Count; i++) {
            // Matches the stored current name ignoring case. If several items match, the last one
            // wins; if none match, the selection is left as it was.
            if (((cListBoxItemArray)DictionaryBox.Items[i]).Value.Equals(GB.TheProgramOption.CurrentVocabularyName, StringComparison.OrdinalIgnoreCase)) {
                DictionaryBox.SelectedIndex = i;
            }
        }
        isUpdating = false;
    }

    private int RowHeight() {
        // Four pixels of padding above the font height; for example, a 13-pixel font gives
        // 17-pixel rows.
        return panel2.Font.Height + 4;
    }

    private int SelectedRow() {
        // Returns the first row whose word equals selectedWord, or -1 when there is none or no
        // search has run.
        for (int i = 0; Suggestions != null && i < Suggestions.Length; i++) {
            if (Suggestions[i].Split('\t')[0] == selectedWord) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The word at the dictionary's position with its first sense, as "word TAB sense"; empty
    /// past the last word.
    /// </summary>
    private string ReadRow() {
        string word = string.Empty;
        string sense = string.Empty;
        string unused = string.Empty;
        Dictionary.ReadWord(ref word);
        if (word != string.Empty) {
            // Only the fifth reference argument, the sense, is kept; the others all go to one
            // scratch variable.
            Dictionary.ReadDefinition(ref word, ref unused, ref unused, ref unused, ref sense, ref unused);
            word = word + "\t" + sense;
        }
        return word;
    }

    /// <summary>
    /// Forward lists the words from the text on, as many as the panel shows, and selects the
    /// first row: the text, or the next word when the text is not a headword. Backward lists the
    /// words up to that row, which is then the last one.
    /// </summary>
    public void Search(string text, FocusDirection direction) {
        if (Dictionary == null) {
            return;
        }
        // Number of rows that fit in panel2, at least one; for example, 170 pixels with 17-pixel
        // rows gives 10.
        int rows = Math.Max(1, panel2.ClientSize.Height / RowHeight());
        string[] found = new string[rows];
        int count = 0;
        Dictionary.Lookup(text);
        string row = ReadRow();
        // selectedWord is taken before the loop. If the first row is empty (nothing at that
        // position), selectedWord becomes empty and nothing is highlighted.
        selectedWord = row.Split('\t')[0];
        // ForwardWord and BackwardWord stay on the last and the first word, so a repeated row
        // ends the list.
        while (row != string.Empty && count < rows && (count == 0 || row != found[count - 1])) {
            found[count++] = row;
            if (direction == FocusDirection.Forward) {
                Dictionary.ForwardWord();
            } else {
                Dictionary.BackwardWord();
            }
            row = ReadRow();
        }
        // Drops the unused slots; for example, 3 rows read into 10 slots leaves an array of 3.
        Array.Resize(ref found, count);
        if (direction == FocusDirection.Backward) {
            // Backward rows were read from the anchor toward earlier words, so reversing them puts
            // them in dictionary order.
            Array.Reverse(found);
        }
        Suggestions = found;
        // currentWord keeps the requested text rather than the selected word, so a resize repeats
        // the same lookup.
        currentWord = text;
        panel2.Invalidate();
    }

    /// <summary>
    /// Past the last row the next page starts with the following word; before the first row the
    /// previous page ends with the preceding word.
    /// </summary>
    public void MoveSelection(FocusDirection direction) {
        int index = SelectedRow();
        // Nothing happens without a dictionary or when the selected word is no longer among the
        // rows.
        if (Dictionary == null || index < 0) {
            return;
        }
        index += direction == FocusDirection.Forward ? 1 : -1;
        // Within the page only the highlight moves, with no dictionary access.
        if (index >= 0 && index < Suggestions.Length) {
            selectedWord = Suggestions[index].Split('\t')[0];
            panel2.Invalidate();
            return;
        }
        // Starts from the first or last row and steps one word past it in the dictionary; for
        // example, Down on the last of 10 rows looks up that word, steps forward, and starts a new
        // page at the result.
        string edge = Suggestions[index < 0 ? 0 : Suggestions.Length - 1].Split('\t')[0];
        string word = string.Empty;
        Dictionary.Lookup(edge);
        if (direction == FocusDirection.Forward) {
            Dictionary.ForwardWord();
        } else {
            Dictionary.BackwardWord();
        }
        Dictionary.ReadWord(ref word);
        // An empty word or the same word means the dictionary is at its end, so the page stays as
        // it is.
        if (word != string.Empty && !word.Equals(edge, StringComparison.OrdinalIgnoreCase)) {
            Search(word, direction);
        }
    }

    /// <summary>
    /// The tooltip holds every sense of the selected word, one per line.
    /// </summary>
    public void UpdateHint() {
        string hint = string.Empty;
        if (ShowHints && Dictionary != null && selectedWord != string.Empty) {
            string word = string.Empty;
            string sense = string.Empty;
            string unused = string.Empty;
            Dictionary.Lookup(selectedWord);
            // The loop ends when ReadDefinition returns false; ForwardDef advances between reads.
            while (Dictionary.ReadDefinition(ref word, ref unused, ref unused, ref unused, ref sense, ref unused)) {
                hint = hint + (hint == string.Empty ? string.Empty : Environment.NewLine) + StripColours(sense);
                Dictionary.ForwardDef();
            }
        }
        // The tooltip is set even when the hint is empty, which clears an old hint from panel2.
        HintToolTip.SetToolTip(panel2, hint);
        int index = SelectedRow();
        if (hint != string.Empty && index > -1 && panel2.Visible) {
            // Shown at the sense column just below the selected row; for example, row index 2 with
            // 17-pixel rows places it 51 pixels down.
            HintToolTip.Show(hint, panel2, options.ColumnWordWidth, (index + 1) * RowHeight());
        } else {
            HintToolTip.Hide(panel2);
        }
    }

    private static string StripColours(string sense) {
        // Removes the markers {D}, {U}, {L}, {E} and {G}, the same letters as the sense colours in
        // the options.
        return System.Text.RegularExpressions.Regex.Replace(sense, @"\{[DULEG]\}", string.Empty);
    }

    public void RefreshDictionary() {
        SelectDictionaryItem();
        // Searches with the current SearchBox text, which may differ from the last timer search.
        Search(SearchBox.Text, FocusDirection.Forward);
    }

    /// <summary>
    /// Asks the licence server for the dictionary and keeps its answer in the options.
    /// </summary>
    public void SendRequest(cRequest.eTypeOfRequest type, string name) {
        GB.ProgramOptions o = GB.TheProgramOption;
        // The request carries a new numeric id and the one dictionary name.
        cRequest request = new cRequest(new Translator.cNumericGuid().StringNumericGuid, type);
        request.DictionariesChoosed = new cList[] { new cList(name, 0) };
        string dictPath = o.DictFileFolder;
        string serverIP = o.WindowsServiceServerIP;
        bool isDemoVersion = o.IsDemoVersion;
        // The connector fills the request, validity date, customer name, row flag and purchased
        // list in o by reference, and these are then saved back. Changes to dictPath, serverIP and
        // isDemoVersion are not kept.
        o.Request = new ClueLicenceServerConnector.cConnector(serverIP).CreteRequest(ref dictPath, ref serverIP, ref request, ref o.UntilValidDateOfSoftware, ref o.CustomerName, ref o.PcRowInserted, ref isDemoVersion, ref o.BuyedDicts);
        GB.TheProgramOption = o;
    }

    private void Rows_Paint(object sender, PaintEventArgs e) {
        if (Suggestions == null) {
            return;
        }
        GB.TextColors colors = options.ProgramColors;
        int height = RowHeight();
        int width = panel2.ClientSize.Width;
        for (int i = 0; i < Suggestions.Length; i++) {
            string[] parts = Suggestions[i].Split('\t');
            // The selected word's row uses the selection colour; other rows alternate by index,
            // with even rows in Row and odd rows in AlternateRow.
            Color back = parts[0] == selectedWord ? colors.SelectedRow : i % 2 == 0 ? colors.Row : colors.AlternateRow;
            using (SolidBrush brush = new SolidBrush(back)) {
                e.Graphics.FillRectangle(brush, 0, i * height, width, height);
            }
            // The word column width comes from the options, with 2 pixels of inset on each side;
            // text that does not fit ends in an ellipsis.
            TextRenderer.DrawText(e.Graphics, parts[0], panel2.Font, new Rectangle(2, i * height, options.ColumnWordWidth - 4, height), colors.Word, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            // Senses are drawn without their colour markers, all in the D colour.
            TextRenderer.DrawText(e.Graphics, StripColours(parts[1]), panel2.Font, new Rectangle(options.ColumnWordWidth, i * height, width - options.ColumnWordWidth, height), colors.D, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    private void Rows_Resize(object sender, EventArgs e) {
        if (Dictionary != null) {
            // A resize changes how many rows fit, so the last search is run again.
            Search(currentWord, FocusDirection.Forward);
        }
    }

    private void SearchBox_TextChanged(object sender, EventArgs e) {
        // Only the time is noted here; the search itself waits for RefreshTimer_Tick.
        lastInputTime = DateTime.Now;
    }

    /// <summary>
    /// The search runs once the text has stayed unchanged for 300 ms, and the text is recorded in
    /// the history.
    /// </summary>
    private void RefreshTimer_Tick(object sender, EventArgs e) {
        // For example, typing at 0 ms and at 200 ms leads to a search on the first tick at or
        // after 500 ms.
        if (canSearch && SearchBox.Text != lastSearch && (DateTime.Now - lastInputTime).TotalMilliseconds >= 300) {
            lastSearch = SearchBox.Text;
            Search(lastSearch, FocusDirection.Forward);
            history.Add(lastSearch);
            UpdateHint();
        }
    }

    private void SearchBox_KeyDown(object sender, KeyEventArgs e) {
        // Up and Down move the selection instead of the caret, and Handled keeps SearchBox from
        // processing them.
        if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) {
            e.Handled = true;
            MoveSelection(e.KeyCode == Keys.Down ? FocusDirection.Forward : FocusDirection.Backward);
            UpdateHint();
        }
    }

    private void DictionaryBox_SelectedIndexChanged(object sender, EventArgs e) {
        // Only user changes load a dictionary, because fills from code set isUpdating.
        if (!isUpdating && DictionaryBox.SelectedItem != null) {
            DictionaryLoader.ValidateVocabulary(((cListBoxItemArray)DictionaryBox.SelectedItem).Value);
        }
    }

    /// <summary>
    /// The history word goes into SearchBox as the last search, so the timer does not record it
    /// again.
    /// </summary>
    private void ShowHistoryWord(string word) {
        if (word != string.Empty) {
            lastSearch = word;
            SearchBox.Text = word;
            // Puts the caret after the word so further typing appends to it.
            SearchBox.SelectionStart = word.Length;
            Search(word, FocusDirection.Forward);
            UpdateHint();
        }
    }

    private void Back_Click(object sender, EventArgs e) {
        // An empty word from the history is ignored by ShowHistoryWord.
        ShowHistoryWord(history.Back());
    }

    private void Forward_Click(object sender, EventArgs e) {
        ShowHistoryWord(history.Forward());
    }

    private void NextWord_Click(object sender, EventArgs e) {
        MoveSelection(FocusDirection.Forward);
        UpdateHint();
    }

    private void PreviousWord_Click(object sender, EventArgs e) {
        MoveSelection(FocusDirection.Backward);
        UpdateHint();
    }

    private void ChooseDictionary_Click(object sender, EventArgs e) {
        using (DictionaryPickerForm picker = new DictionaryPickerForm(GB.TheProgramOption.CurrentVocabularyName)) {
            picker.ShowDialog(this);
        }
    }

    private void ActivateDictionaries_Click(object sender, EventArgs e) {
        using (DictionaryPickerForm picker = new DictionaryPickerForm(GB.TheProgramOption.CurrentVocabularyName)) {
            // Check boxes put the picker in activation mode. The dictionary box is rebuilt
            // afterwards so it shows the saved states.
            picker.DictionaryList.CheckBoxes = true;
            picker.ShowDialog(this);
        }
        FillDictionaryBox();
    }

    private void Exit_Click(object sender, EventArgs e) {
        Close();
    }

    private void Cut_Click(object sender, EventArgs e) {
        SearchBox.Cut();
    }

    private void Copy_Click(object sender, EventArgs e) {
        SearchBox.Copy();
    }

    private void Paste_Click(object sender, EventArgs e) {
        SearchBox.Paste();
    }

    private void SelectAll_Click(object sender, EventArgs e) {
        SearchBox.SelectAll();
    }

    private void Clear_Click(object sender, EventArgs e) {
        SearchBox.Clear();
    }

    private void Colours_Click(object sender, EventArgs e) {
        using (OptionsForm form = new OptionsForm()) {
            form.ShowDialog(this);
        }
        // The options are read again so painting uses the colours just saved.
        options = GB.TheProgramOption;
        panel2.Invalidate();
    }

    private void ShowHints_CheckedChanged(object sender, EventArgs e) {
        // Turning hints off hides the current tooltip at once, through UpdateHint.
        ShowHints = menuItem18.Checked;
        UpdateHint();
    }

    /// <summary>
    /// The full options dialog is the ClueOptions program beside this one.
    /// </summary>
    private void AllOptions_Click(object sender, EventArgs e) {
        try {
            Process.Start(Path.Combine(Translator.csSpecialF.Application_ExecutableDirectory, "ClueOptions.exe"));
        } catch (Exception ex) {
            Translator.csMessageBoxx.Show(ex.Message, MessageBoxIcon.Error);
        }
    }

    private void Help_Click(object sender, EventArgs e) {
        try {
            Process.Start(HelpUrl);
        } catch (Exception ex) {
            Translator.csMessageBoxx.Show(ex.Message, MessageBoxIcon.Error);
        }
    }

    private void EnterKey_Click(object sender, EventArgs e) {
        using (KeyEntryForm form = new KeyEntryForm()) {
            form.ShowDialog(this);
        }
    }

    private void Register_Click(object sender, EventArgs e) {
        using (RegistrationForm form = new RegistrationForm()) {
            form.ShowDialog(this);
        }
    }

    private void About_Click(object sender, EventArgs e) {
        using (AboutForm form = new AboutForm()) {
            form.ShowDialog(this);
        }
    }

    private sealed class InputState {
        public string Text;
    }

    private struct MessageOptions {
        public bool IsModal;
        public bool Audible;
        public string Message;
        public MessageBoxButtons Buttons;
        public MessageBoxIcon Icon;

        /// <summary>
        /// Groups the settings for one message box. The shorter constructors default to audible,
        /// and then to an OK button with an exclamation icon.
        /// </summary>
        public MessageOptions(bool isModal, string message, MessageBoxButtons buttons, MessageBoxIcon icon) : this(isModal, message, buttons, icon, true) {
        }

        public MessageOptions(bool isModal, string message, MessageBoxButtons buttons, MessageBoxIcon icon, bool audible) {
            Audible = audible;
            IsModal = isModal;
            Message = message;
            Buttons = buttons;
            Icon = icon;
        }

        public MessageOptions(bool isModal, string message) : this(isModal, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) {
        }
    }
}
