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
        this.SetClipboardHandler(new ClipboardMessageHandler(OnClipboardChanged));
        this.Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2,
            (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);
        this.TopMost = Clue.GB.TheProgramOption.TopMost;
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
