/*
 * Shows the program's details in one label, filled at load from the public text fields of the main
 * window that owns the dialog. When the owner is not a MainForm, the label keeps the text set by
 * the designer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class AboutForm : BaseForm {
    private IContainer components;
    private PictureBox logoPictureBox;
    private Label infoLabel;
    private Panel buttonPanel;
    private Button okButton;

    public AboutForm() {
        InitializeComponent();
    }

    /// <summary>
    /// The texts come from the main window that opens this form.
    /// </summary>
    private void AboutForm_Load(object sender, EventArgs e) {
        // The as cast gives null both for a missing owner and for any other form type, and either
        // case skips the fill.
        MainForm main = Owner as MainForm;
        if (main != null) {
            infoLabel.Text = string.Join(Environment.NewLine, new string[] { main.Title, main.Subtitle, main.Version, main.Author, main.Copyright });
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
