using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Clue;

public sealed partial class MainForm {
    private void InitializeComponent() {
        components = new Container();
        mainMenu = new MenuStrip();
        menuItem1 = new ToolStripMenuItem();
        menuItem2 = new ToolStripMenuItem();
        menuItem3 = new ToolStripMenuItem();
        separator1 = new ToolStripSeparator();
        menuItem4 = new ToolStripMenuItem();
        menuItem5 = new ToolStripMenuItem();
        menuItem6 = new ToolStripMenuItem();
        menuItem7 = new ToolStripMenuItem();
        menuItem8 = new ToolStripMenuItem();
        menuItem9 = new ToolStripMenuItem();
        menuItem10 = new ToolStripMenuItem();
        menuItem11 = new ToolStripMenuItem();
        menuItem12 = new ToolStripMenuItem();
        menuItem13 = new ToolStripMenuItem();
        menuItem14 = new ToolStripMenuItem();
        menuItem15 = new ToolStripMenuItem();
        menuItem16 = new ToolStripMenuItem();
        menuItem17 = new ToolStripMenuItem();
        menuItem18 = new ToolStripMenuItem();
        menuItem19 = new ToolStripMenuItem();
        menuItem20 = new ToolStripMenuItem();
        menuItem21 = new ToolStripMenuItem();
        separator2 = new ToolStripSeparator();
        menuItem22 = new ToolStripMenuItem();
        menuItem23 = new ToolStripMenuItem();
        menuItem24 = new ToolStripMenuItem();
        panel1 = new Panel();
        panel3 = new Panel();
        pictureBox1 = new PictureBox();
        panel4 = new Panel();
        SearchBox = new TextBox();
        DictionaryBox = new ComboBoxEx();
        panel5 = new Panel();
        panel2 = new DoubleBufferedPanel();
        HintToolTip = new ToolTip(components);
        refreshTimer = new Timer(components);
        timer1 = new Timer(components);
        history = new HistoryTracker();
        mainMenu.SuspendLayout();
        panel1.SuspendLayout();
        panel3.SuspendLayout();
        panel4.SuspendLayout();
        panel5.SuspendLayout();
        ((ISupportInitialize)pictureBox1).BeginInit();
        SuspendLayout();
        // 
        // mainMenu
        // 
        mainMenu.Items.AddRange(new ToolStripItem[] { menuItem1, menuItem5, menuItem11, menuItem16, menuItem20 });
        mainMenu.Location = new Point(0, 0);
        mainMenu.Name = "mainMenu";
        mainMenu.Size = new Size(800, 24);
        mainMenu.TabIndex = 0;
        // 
        // menuItem1
        // 
        menuItem1.DropDownItems.AddRange(new ToolStripItem[] { menuItem2, menuItem3, separator1, menuItem4 });
        menuItem1.Name = "menuItem1";
        menuItem1.Text = "&File";
        menuItem2.Name = "menuItem2";
        menuItem2.Text = "&Choose dictionary...";
        menuItem2.Click += new EventHandler(ChooseDictionary_Click);
        menuItem3.Name = "menuItem3";
        menuItem3.Text = "&Activate dictionaries...";
        menuItem3.Click += new EventHandler(ActivateDictionaries_Click);
        separator1.Name = "separator1";
        menuItem4.Name = "menuItem4";
        menuItem4.Text = "E&xit";
        menuItem4.Click += new EventHandler(Exit_Click);
        // 
        // menuItem5
        // 
        menuItem5.DropDownItems.AddRange(new ToolStripItem[] { menuItem6, menuItem7, menuItem8, menuItem9, menuItem10 });
        menuItem5.Name = "menuItem5";
        menuItem5.Text = "&Edit";
        menuItem6.Name = "menuItem6";
        menuItem6.Text = "Cu&t";
        menuItem6.Click += new EventHandler(Cut_Click);
        menuItem7.Name = "menuItem7";
        menuItem7.Text = "&Copy";
        menuItem7.Click += new EventHandler(Copy_Click);
        menuItem8.Name = "menuItem8";
        menuItem8.Text = "&Paste";
        menuItem8.Click += new EventHandler(Paste_Click);
        menuItem9.Name = "menuItem9";
        menuItem9.Text = "Select &all";
        menuItem9.Click += new EventHandler(SelectAll_Click);
        menuItem10.Name = "menuItem10";
        menuItem10.Text = "C&lear";
        menuItem10.Click += new EventHandler(Clear_Click);
        // 
        // menuItem11
        // 
        menuItem11.DropDownItems.AddRange(new ToolStripItem[] { menuItem12, menuItem13, menuItem14, menuItem15 });
        menuItem11.Name = "menuItem11";
        menuItem11.Text = "&Go";
        menuItem12.Name = "menuItem12";
        menuItem12.ShortcutKeys = Keys.Alt | Keys.Left;
        menuItem12.Text = "&Back";
        menuItem12.Click += new EventHandler(Back_Click);
        menuItem13.Name = "menuItem13";
        menuItem13.ShortcutKeys = Keys.Alt | Keys.Right;
        menuItem13.Text = "&Forward";
        menuItem13.Click += new EventHandler(Forward_Click);
        menuItem14.Name = "menuItem14";
        menuItem14.ShortcutKeyDisplayString = "Tab";
        menuItem14.Text = "&Next word";
        menuItem14.Click += new EventHandler(NextWord_Click);
        menuItem15.Name = "menuItem15";
        menuItem15.ShortcutKeyDisplayString = "Shift+Tab";
        menuItem15.Text = "&Previous word";
        menuItem15.Click += new EventHandler(PreviousWord_Click);
        // 
        // menuItem16
        // 
        menuItem16.DropDownItems.AddRange(new ToolStripItem[] { menuItem17, menuItem18, menuItem19 });
        menuItem16.Name = "menuItem16";
        menuItem16.Text = "&Tools";
        menuItem17.Name = "menuItem17";
        menuItem17.Text = "&Colours...";
        menuItem17.Click += new EventHandler(Colours_Click);
        menuItem18.CheckOnClick = true;
        menuItem18.Name = "menuItem18";
        menuItem18.Text = "Show &hints";
        menuItem18.CheckedChanged += new EventHandler(ShowHints_CheckedChanged);
        menuItem19.Name = "menuItem19";
        menuItem19.Text = "All &options...";
        menuItem19.Click += new EventHandler(AllOptions_Click);
        // 
        // menuItem20
        // 
        menuItem20.DropDownItems.AddRange(new ToolStripItem[] { menuItem21, separator2, menuItem22, menuItem23, menuItem24 });
        menuItem20.Name = "menuItem20";
        menuItem20.Text = "&Help";
        menuItem21.Name = "menuItem21";
        menuItem21.ShortcutKeys = Keys.F1;
        menuItem21.Text = "&Help";
        menuItem21.Click += new EventHandler(Help_Click);
        separator2.Name = "separator2";
        menuItem22.Name = "menuItem22";
        menuItem22.Text = "Enter activation &key...";
        menuItem22.Click += new EventHandler(EnterKey_Click);
        menuItem23.Name = "menuItem23";
        menuItem23.Text = "&Register...";
        menuItem23.Click += new EventHandler(Register_Click);
        menuItem24.Name = "menuItem24";
        menuItem24.Text = "&About...";
        menuItem24.Click += new EventHandler(About_Click);
        // 
        // panel1
        // 
        panel1.Controls.Add(panel4);
        panel1.Controls.Add(panel3);
        panel1.Dock = DockStyle.Top;
        panel1.Location = new Point(0, 24);
        panel1.Name = "panel1";
        panel1.Size = new Size(800, 40);
        panel1.TabIndex = 1;
        // 
        // panel3
        // 
        panel3.Controls.Add(pictureBox1);
        panel3.Dock = DockStyle.Left;
        panel3.Location = new Point(0, 0);
        panel3.Name = "panel3";
        panel3.Padding = new Padding(4);
        panel3.Size = new Size(40, 40);
        panel3.TabIndex = 0;
        // 
        // pictureBox1
        // 
        pictureBox1.Dock = DockStyle.Fill;
        pictureBox1.Image = ImageResources.BitmapResource01();
        pictureBox1.Name = "pictureBox1";
        pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
        pictureBox1.TabIndex = 0;
        pictureBox1.TabStop = false;
        // 
        // panel4
        // 
        panel4.Controls.Add(DictionaryBox);
        panel4.Controls.Add(SearchBox);
        panel4.Dock = DockStyle.Fill;
        panel4.Location = new Point(40, 0);
        panel4.Name = "panel4";
        panel4.Size = new Size(760, 40);
        panel4.TabIndex = 1;
        // 
        // SearchBox
        // 
        SearchBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        SearchBox.Location = new Point(4, 10);
        SearchBox.Name = "SearchBox";
        SearchBox.Size = new Size(480, 20);
        SearchBox.TabIndex = 0;
        SearchBox.TextChanged += new EventHandler(SearchBox_TextChanged);
        SearchBox.KeyDown += new KeyEventHandler(SearchBox_KeyDown);
        // 
        // DictionaryBox
        // 
        DictionaryBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        DictionaryBox.DropDownStyle = ComboBoxStyle.DropDownList;
        DictionaryBox.Location = new Point(492, 10);
        DictionaryBox.Name = "DictionaryBox";
        DictionaryBox.Size = new Size(260, 21);
        DictionaryBox.TabIndex = 1;
        DictionaryBox.SelectedIndexChanged += new EventHandler(DictionaryBox_SelectedIndexChanged);
        // 
        // panel5
        // 
        panel5.Controls.Add(panel2);
        panel5.Dock = DockStyle.Fill;
        panel5.Location = new Point(0, 64);
        panel5.Name = "panel5";
        panel5.Padding = new Padding(4);
        panel5.Size = new Size(800, 536);
        panel5.TabIndex = 2;
        // 
        // panel2
        // 
        panel2.BorderStyle = BorderStyle.FixedSingle;
        panel2.Dock = DockStyle.Fill;
        panel2.Name = "panel2";
        panel2.TabIndex = 0;
        panel2.Paint += new PaintEventHandler(Rows_Paint);
        panel2.Resize += new EventHandler(Rows_Resize);
        // 
        // refreshTimer
        // 
        refreshTimer.Enabled = true;
        refreshTimer.Interval = 100;
        refreshTimer.Tick += new EventHandler(RefreshTimer_Tick);
        // 
        // MainForm
        // 
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = normalSize;
        Controls.Add(panel5);
        Controls.Add(panel1);
        Controls.Add(mainMenu);
        Icon = ImageResources.IconResource01();
        MainMenuStrip = mainMenu;
        Name = "MainForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Clue";
        mainMenu.ResumeLayout(false);
        mainMenu.PerformLayout();
        panel1.ResumeLayout(false);
        panel3.ResumeLayout(false);
        panel4.ResumeLayout(false);
        panel4.PerformLayout();
        panel5.ResumeLayout(false);
        ((ISupportInitialize)pictureBox1).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
