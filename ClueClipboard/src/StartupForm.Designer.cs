using System.Drawing;
using System.Windows.Forms;

public sealed partial class StartupForm
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.panelMain = new Panel();
        this.pictureBoxLogo = new PictureBox();
        this.groupBoxDictionary = new GroupBox();
        this.comboBoxDictionary = new Clue.ComboBoxEx();
        this.groupBoxOptions = new GroupBox();
        this.checkBoxOption = new CheckBox();
        this.buttonStart = new Button();
        this.timerStartup = new Timer(this.components);
        this.panelMain.SuspendLayout();
        this.groupBoxDictionary.SuspendLayout();
        this.groupBoxOptions.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelMain
        // 
        this.panelMain.Controls.Add(this.pictureBoxLogo);
        this.panelMain.Controls.Add(this.groupBoxDictionary);
        this.panelMain.Controls.Add(this.groupBoxOptions);
        this.panelMain.Controls.Add(this.buttonStart);
        this.panelMain.Dock = DockStyle.Fill;
        this.panelMain.Name = "panelMain";
        // 
        // pictureBoxLogo
        // 
        this.pictureBoxLogo.Location = new Point(12, 12);
        this.pictureBoxLogo.Name = "pictureBoxLogo";
        this.pictureBoxLogo.Size = new Size(48, 48);
        this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
        this.pictureBoxLogo.TabStop = false;
        // 
        // groupBoxDictionary
        // 
        this.groupBoxDictionary.Controls.Add(this.comboBoxDictionary);
        this.groupBoxDictionary.Location = new Point(72, 8);
        this.groupBoxDictionary.Name = "groupBoxDictionary";
        this.groupBoxDictionary.Size = new Size(300, 56);
        this.groupBoxDictionary.Text = "Dictionary";
        // 
        // comboBoxDictionary
        // 
        this.comboBoxDictionary.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxDictionary.Location = new Point(10, 22);
        this.comboBoxDictionary.Name = "comboBoxDictionary";
        this.comboBoxDictionary.Size = new Size(280, 21);
        this.comboBoxDictionary.TabIndex = 0;
        // 
        // groupBoxOptions
        // 
        this.groupBoxOptions.Controls.Add(this.checkBoxOption);
        this.groupBoxOptions.Location = new Point(72, 70);
        this.groupBoxOptions.Name = "groupBoxOptions";
        this.groupBoxOptions.Size = new Size(300, 50);
        this.groupBoxOptions.Text = "Options";
        // 
        // checkBoxOption
        // 
        this.checkBoxOption.AutoSize = true;
        this.checkBoxOption.Location = new Point(10, 20);
        this.checkBoxOption.Name = "checkBoxOption";
        this.checkBoxOption.TabIndex = 1;
        this.checkBoxOption.Text = "Always on top";
        this.checkBoxOption.CheckedChanged += new System.EventHandler(this.checkBoxOption_CheckedChanged);
        // 
        // buttonStart
        // 
        this.buttonStart.Location = new Point(297, 130);
        this.buttonStart.Name = "buttonStart";
        this.buttonStart.Size = new Size(75, 25);
        this.buttonStart.TabIndex = 2;
        this.buttonStart.Text = "Start";
        this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
        // 
        // timerStartup
        // 
        this.timerStartup.Enabled = true;
        this.timerStartup.Interval = 100;
        this.timerStartup.Tick += new System.EventHandler(this.timerStartup_Tick);
        // 
        // StartupForm
        // 
        this.AcceptButton = this.buttonStart;
        this.ClientSize = new Size(384, 166);
        this.Controls.Add(this.panelMain);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.Name = "StartupForm";
        this.StartPosition = FormStartPosition.Manual;
        this.Text = "Clue Clipboard";
        this.panelMain.ResumeLayout(false);
        this.groupBoxDictionary.ResumeLayout(false);
        this.groupBoxOptions.ResumeLayout(false);
        this.groupBoxOptions.PerformLayout();
        this.ResumeLayout(false);
    }
}
