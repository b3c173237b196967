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

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
