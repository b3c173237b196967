using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Clue;

public sealed partial class MainForm : Form {
    private cVocabolary vocabulary;
    private DateTime lastInputTime;
    private Timer refreshTimer;
    private GB.ProgramOptions options;
    private FormWindowState lastWindowState;
    private bool isInitialized;
    private bool isMinimizing;
    private bool isRestoring;
    private bool isSearching;
    private bool isUpdating;
    private bool tabNavigation;
    private bool isHidden;
    private bool isDragging;
    private bool isBusy;
    private bool isExiting;
    private bool isLicenceChecked;
    private bool isFirstActivation;
    public string[] Suggestions;
    public bool ShowHints;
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
    /// <summary>
    /// This is the window size used when the window is not maximized.
    /// </summary>
    private Size normalSize = new Size(800, 600);
    /// <summary>
    /// The height is captured once at construction, so a later screen or taskbar change is not
    /// picked up.
    /// </summary>
    private int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
    private bool canSearch = true;
    private bool showToolTips = true;
    private string lastSearch = string.Empty;
    private string defaultText = StringLookup.Get(38977522);
    private string lastWord = string.Empty;
    private string previousWord = string.Empty;
    private string currentWord = string.Empty;
    private string selectedWord = string.Empty;
    public string HelpUrl = StringLookup.Get(38977477);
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
    /// and only the selection steps. Returning false stops the default focus navigation from
    /// running as well.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keys) {
        bool isTab = keys == Keys.Tab;
        bool isBackTab = keys == (Keys.Tab | Keys.Control) || keys == (Keys.Tab | Keys.Shift);
        if (isBackTab) {
            SearchBox.Focus();
            tabNavigation = true;
            MoveSelection(FocusDirection.Backward);
            UpdateHint();
            return false;
        }
        if (isTab) {
            SearchBox.Focus();
            tabNavigation = true;
            MoveSelection(FocusDirection.Forward);
            UpdateHint();
            return false;
        }
        return base.ProcessDialogKey(keys);
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// This is a reference holder for the search text, so callers can share one mutable value.
    /// </summary>
    private sealed class InputState {
        public string Text;
    }

    /// <summary>
    /// These are the settings for showing a message box.
    /// </summary>
    private struct MessageOptions {
        public bool IsModal;
        public bool Audible;
        public string Message;
        public MessageBoxButtons Buttons;
        public MessageBoxIcon Icon;

        /// <summary>
        /// Messages are audible unless the caller asks otherwise.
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

        /// <summary>
        /// The short form uses an OK button and an exclamation icon, and plays a sound.
        /// </summary>
        public MessageOptions(bool isModal, string message) : this(isModal, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) {
        }
    }
}
