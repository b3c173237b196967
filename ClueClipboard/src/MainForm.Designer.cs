using System.Drawing;
using System.Windows.Forms;

public sealed partial class MainForm
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.SearchBox = new TextBox();
        this.buttonSearch = new Button();
        this.richTextBox = new Clue.RichTextBoxEX();
        this.labelInfo = new Label();
        this.buttonClose = new Button();
        this.toolTip = new ToolTip(this.components);
        this.timer = new Timer(this.components);
        this.SuspendLayout();
        // 
        // SearchBox
        // 
        this.SearchBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.SearchBox.Location = new Point(12, 12);
        this.SearchBox.Name = "SearchBox";
        this.SearchBox.Size = new Size(379, 20);
        this.SearchBox.TabIndex = 0;
        // 
        // buttonSearch
        // 
        this.buttonSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.buttonSearch.Location = new Point(397, 10);
        this.buttonSearch.Name = "buttonSearch";
        this.buttonSearch.Size = new Size(75, 24);
        this.buttonSearch.TabIndex = 1;
        this.buttonSearch.Text = "Search";
        this.toolTip.SetToolTip(this.buttonSearch, "Look up the word");
        this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
        // 
        // richTextBox
        // 
        this.richTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.richTextBox.BackColor = SystemColors.Window;
        this.richTextBox.EnableLookUp = true;
        this.richTextBox.Location = new Point(12, 40);
        this.richTextBox.Name = "richTextBox";
        this.richTextBox.ReadOnly = true;
        this.richTextBox.Size = new Size(460, 270);
        this.richTextBox.TabIndex = 2;
        this.toolTip.SetToolTip(this.richTextBox, "Right-click a word to look it up");
        // 
        // labelInfo
        // 
        this.labelInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.labelInfo.Location = new Point(12, 322);
        this.labelInfo.Name = "labelInfo";
        this.labelInfo.Size = new Size(379, 20);
        // 
        // buttonClose
        // 
        this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonClose.Location = new Point(397, 318);
        this.buttonClose.Name = "buttonClose";
        this.buttonClose.Size = new Size(75, 24);
        this.buttonClose.TabIndex = 3;
        this.buttonClose.Text = "Close";
        this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
        // 
        // MainForm
        // 
        this.AcceptButton = this.buttonSearch;
        this.CancelButton = this.buttonClose;
        this.ClientSize = new Size(484, 354);
        this.Controls.Add(this.SearchBox);
        this.Controls.Add(this.buttonSearch);
        this.Controls.Add(this.richTextBox);
        this.Controls.Add(this.labelInfo);
        this.Controls.Add(this.buttonClose);
        this.Name = "MainForm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Clue Clipboard";
        this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
