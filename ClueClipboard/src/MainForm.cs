/*
 * Popup that shows the dictionary senses of the word in SearchBox. Search reads the dictionary and
 * version from AppState.LoadResult, so it needs StartupForm to have loaded a dictionary first.
 * StartupForm fills SearchBox and calls Search on each new clipboard text. When the user closes
 * the form it is hidden instead, so the same instance is reused.
 */
using System;
using System.Windows.Forms;

public sealed partial class MainForm : Form
{
    #region ----------- Class Data ------------

    #region --- Private Data ---

    private System.ComponentModel.IContainer components;
    public TextBox SearchBox;
    private ToolTip toolTip;
    private Clue.RichTextBoxEX richTextBox;
    private Button buttonSearch;
    private Timer timer;
    private Label labelInfo;
    private Button buttonClose;
    private Clue.cSearchDictionary searchDictionary;
    private StartupForm startupForm;

    public string SearchWord = string.Empty;
    private string _strfindstr = string.Empty;
    private string _strResult = string.Empty;
    #endregion

    #endregion

    public MainForm(StartupForm owner)
    {
        startupForm = owner;
        InitializeComponent();
    }

    /// <summary>
    /// Writes the senses of the word in SearchBox, as the word popup does, or the not-found text.
    /// </summary>
    public void Search()
    {
        // Needs a dictionary already loaded into AppState.LoadResult by StartupForm.
        Clue.ClueDictionary dictionary = AppState.LoadResult.Dictionary;
        // The parent culture name, such as "it" for "it-IT", picks the dictionary description and
        // the not-found text.
        string culture = System.Threading.Thread.CurrentThread.CurrentUICulture.Parent.Name;
        string description = dictionary.DictionaryName;
        // The description starts as the raw dictionary name and is passed by ref so
        // DictNameToDescription can replace it.
        dictionary.DictNameToDescription(culture, dictionary.DictionaryName, ref description);
        labelInfo.Text = description + " - " + AppState.LoadResult.Version;

        // A word that is empty after cleaning skips the lookup and shows the not-found text.
        SearchWord = Clue.GB.RemoveAllStrangeChar(SearchBox.Text.Trim());
        richTextBox.Clear();
        Clue.GB.LastRedondantDecl.Resetta();
        richTextBox.DictionaryName_ = dictionary.DictionaryName;
        if (SearchWord != string.Empty && dictionary.Lookup(SearchWord))
        {
            string dword = string.Empty, playfile = string.Empty, pron_lang = string.Empty;
            string pronfile = string.Empty, redirtypefile = string.Empty, wordimg = string.Empty;
            Clue.GB.ProgramOptions po = Clue.GB.TheProgramOption;
            Clue.cRTF myRTF = new Clue.cRTF(po);
            bool read = dictionary.ReadDefinition(ref dword, ref playfile, ref pron_lang, ref pronfile, ref redirtypefile, ref wordimg);
            string headword = dword;
            // Renders consecutive entries while their headword matches the first one, ignoring
            // case, so "Run" and "run" both appear. The loop stops at the first failed read or
            // different word.
            while (read && dword.Equals(headword, StringComparison.OrdinalIgnoreCase))
            {
                Clue.GB.DecodeRawWordRTF(po, ref myRTF, ref richTextBox, ref dword, ref playfile, ref pron_lang, ref pronfile, ref redirtypefile, ref wordimg);
                dictionary.ForwardDef();
                read = dictionary.ReadDefinition(ref dword, ref playfile, ref pron_lang, ref pronfile, ref redirtypefile, ref wordimg);
            }
            // Moves the caret back to the start so the view opens at the top.
            richTextBox.SelectionStart = 0;
        }
        else
        {
            richTextBox.Text = Translator.Translate.GetTrans(culture, "Not_found") + " : " + SearchWord;
        }
    }

    private void buttonSearch_Click(object sender, EventArgs e)
    {
        Search();
    }

    /// <summary>
    /// Closing only hides the window: the clipboard watcher shows it again.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only closes started by the user are cancelled. A close from application exit or system
        // shutdown still goes through.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            this.Hide();
        }
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
        // Close passes through FormClosing, so this button also just hides the form.
        this.Close();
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
